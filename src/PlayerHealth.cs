/*
 * Tracks the player's hit points and drives a red screen flash and a row of ten heart icons from
 * them. Once health reaches zero it triggers the death animation and sound. TakeDamage and
 * AddHealth change the value and redraw the hearts, Update fades the flash each frame, and Death
 * stops the PlayerMovement component.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerHealth : MonoBehaviour
{
    public int startingHealth = 100;
    public int currentHealth;
    public GameObject healthUI;
    public Image damageImage;
    public AudioClip deathClip;
    public float flashSpeed = 5f;
    public Color flashColour = new Color(1f, 0f, 0f, 0.1f);

    public GameManager gameManager;

    Animator anim;
    AudioSource playerAudio; 
    PlayerMovement playerMovement;
    bool isDead;
    bool damaged;


    void Start ()
    {
        anim = GetComponent <Animator> ();
        playerAudio = GetComponent <AudioSource> ();
        playerMovement = GetComponent <PlayerMovement> ();

        currentHealth = startingHealth;
        gameManager = FindObjectOfType<GameManager>();
    }


    void Update ()
    {
        // TakeDamage sets damaged, so the frame after a hit snaps the overlay to flashColour.
        // Every later frame lerps it toward clear by flashSpeed * deltaTime, about a tenth of the
        // remaining distance at 5 and 0.02 s.
        if (damaged)
        {
            damageImage.color = flashColour;
        }
        else
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }
        damaged = false;
    }
    GameObject GetChildWithName(GameObject obj, string name)
    {
        Transform trans = obj.transform.Find(name);
        if (trans != null)
        {
            return trans.gameObject;
        }
        return null;
    }

    void UpdateHealthUI()
    {
        // Each heart stands for a 10-point band: at 35 health, Hearts 10 to 40 are shown and
        // Hearts 50 to 100 are hidden. The names must match children of healthUI.
        GetChildWithName(healthUI, "Heart 10").SetActive(currentHealth > 0);
        GetChildWithName(healthUI, "Heart 20").SetActive(currentHealth > 10);
        GetChildWithName(healthUI, "Heart 30").SetActive(currentHealth > 20);
        GetChildWithName(healthUI, "Heart 40").SetActive(currentHealth > 30);
        GetChildWithName(healthUI, "Heart 50").SetActive(currentHealth > 40);
        GetChildWithName(healthUI, "Heart 60").SetActive(currentHealth > 50);
        GetChildWithName(healthUI, "Heart 70").SetActive(currentHealth > 60);
        GetChildWithName(healthUI, "Heart 80").SetActive(currentHealth > 70);
        GetChildWithName(healthUI, "Heart 90").SetActive(currentHealth > 80);
        GetChildWithName(healthUI, "Heart 100").SetActive(currentHealth > 90);
    }

    public void TakeDamage (int amount)
    {
        damaged = true;
        currentHealth -= amount;
        UpdateHealthUI();

        playerAudio.Play ();

        // isDead makes Death run only once, even though later hits keep lowering health below
        // zero.
        if (currentHealth <= 0 && !isDead)
        {
            Death ();
        }
    }


    public void AddHealth(int amount)
    {
        currentHealth += amount;
        // Healing is capped at a fixed 100, so 95 plus 20 gives 100.
        if(currentHealth > 100)
        {
            currentHealth = 100;
        }
        UpdateHealthUI();
    }


    void Death ()
    {
        isDead = true;

        anim.SetTrigger ("Die");
        playerAudio.clip = deathClip;
        playerAudio.Play ();

        playerMovement.enabled = false;
    }
}
