/*
 * Escape closes the sound panel if it is open, and otherwise toggles pause. Pause and Resume
 * switch the UI containers, set Time.timeScale and record isPaused on GameManager. Lowpass picks
 * an audio snapshot from the current time scale, so it must run after the scale has been changed.
 * Resume keeps time frozen while firstRun is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PauseManager : MonoBehaviour
{
    public AudioMixerSnapshot paused,unpaused;
    public GameManager gameManager;
    

    // Use this for initialization
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open sound panel takes priority, so Escape backs out of it instead of leaving the
            // pause menu.
            if (gameManager.soundContainer.activeSelf)
            {
                soundDone();
            }
            else if (gameManager.isPaused)
                Resume();
            else
                Pause();
        }
    }

    public void Resume()
    {
        gameManager.controlUI.SetActive(true);
        gameManager.pauseUI.SetActive(false);
        gameManager.soundContainer.SetActive(false);
        // While firstRun is true the time scale stays 0, so Lowpass below keeps the paused
        // snapshot.
        if(!gameManager.firstRun){
            Time.timeScale = 1f;
        }

        Lowpass();

        gameManager.isPaused = false;


    }

    public void Pause()
    {
        gameManager.controlUI.SetActive(false);
        gameManager.pauseUI.SetActive(true);
        gameManager.menuContainer.SetActive(true);
        gameManager.soundContainer.SetActive(false);
        Time.timeScale = 0f;


        Lowpass();


        gameManager.isPaused = true;

    }

    /// <summary>
    /// A time scale of exactly 0 selects the paused snapshot and any other value selects unpaused;
    /// each blends over 0.01 s.
    /// </summary>
    void Lowpass()
    {
        if (Time.timeScale == 0)

            paused.TransitionTo(.01f);

        else
            unpaused.TransitionTo(.01f);
    }

    public void soundDone()
    {
        // The save comes first and is unthrottled, then the menu is shown again.
        SavingManager.saveData (gameManager, FindObjectOfType<FirebaseManager>(), false);
        gameManager.soundContainer.SetActive(false);
        gameManager.menuContainer.SetActive(true);

    }
    public void loadSound()
    {
        
        gameManager.soundContainer.SetActive(true);
        gameManager.menuContainer.SetActive(false);

    }
    public void restartLevel()
    {
        gameManager.RestartLevel();
    }
    public void Quit()
    {
        gameManager.Quit();
    }

}
