/*
 * Shows the enemy type for the current wave as label text and plays a matching clip, both chosen
 * from EnemyManager.waveNumber in bands of ten waves. Awake fills in the label once, playSound
 * works out the label again and also plays the clip, and startName and endName show or hide the
 * whole object.
 */
using UnityEngine;
using UnityEngine.UI;
public class MobsNameScript : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip zomBunny, zomBear, hellephant, robots, alien, spider;

    void Awake ()
    {
        // Bands are ten waves wide with the upper bound excluded, so wave 9 gives ZomBunny and
        // wave 10 gives ZomBear. Any wave of 50 or more stays on Spider, and a negative wave
        // matches no branch and leaves the text unchanged.
        if(EnemyManager.waveNumber >= 0 && EnemyManager.waveNumber < 10)
        {
            GetComponent<Text>().text = "ZomBunny";
        }
        else if(EnemyManager.waveNumber >= 10 && EnemyManager.waveNumber < 20)
        {
            GetComponent<Text>().text = "ZomBear";
        }
        else if(EnemyManager.waveNumber >= 20 && EnemyManager.waveNumber < 30)
        {
            GetComponent<Text>().text = "Helephant";
        }
        else if (EnemyManager.waveNumber >= 30 && EnemyManager.waveNumber < 40)
        {
            GetComponent<Text>().text = "Robot";
        }
        else if (EnemyManager.waveNumber >= 40 && EnemyManager.waveNumber < 50)
        {
            GetComponent<Text>().text = "Alien";
        }
        else if (EnemyManager.waveNumber >= 50)
        {
            GetComponent<Text>().text = "Spider";
        }
    }

    public void playSound()
    {
        // The source is fetched on each call, so this works even if it is called before Awake.
        // With wave 23 the label becomes Helephant, and the hellephant clip replaces the source's
        // previous clip before playing.
        audioSource = GetComponent<AudioSource>();

        if (EnemyManager.waveNumber >= 0 && EnemyManager.waveNumber < 10)
        {
            GetComponent<Text>().text = "ZomBunny";
            audioSource.clip = zomBunny;
            audioSource.Play();
        }
        else if (EnemyManager.waveNumber >= 10 && EnemyManager.waveNumber < 20)
        {
            GetComponent<Text>().text = "ZomBear";
            audioSource.clip = zomBear;
            audioSource.Play();
        }
        else if (EnemyManager.waveNumber >= 20 && EnemyManager.waveNumber < 30)
        {
            GetComponent<Text>().text = "Helephant";
            audioSource.clip = hellephant;
            audioSource.Play();
        }
        else if (EnemyManager.waveNumber >= 30 && EnemyManager.waveNumber < 40)
        {
            GetComponent<Text>().text = "Robot";
            audioSource.clip = robots;
            audioSource.Play();
        }
        else if (EnemyManager.waveNumber >= 40 && EnemyManager.waveNumber < 50)
        {
            GetComponent<Text>().text = "Alien";
            audioSource.clip = alien;
            audioSource.Play();
        }
        else if (EnemyManager.waveNumber >= 50)
        {
            GetComponent<Text>().text = "Spider";
            audioSource.clip = spider;
            audioSource.Play();
        }
    }

    public void startName()
    {
        // If the object starts inactive, Awake runs on its first activation and never again, so
        // later label changes come only from playSound.
        gameObject.SetActive(true);
    }

    public void endName()
    {
        gameObject.SetActive(false);
    }
}
