using UnityEngine;

public class GameOverManager : MonoBehaviour {
public PlayerHealth playerHealth;
private Animator anim;
public GameManager gameManager;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        gameManager = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update () {
		// Sets the trigger on every frame while health is at or below zero.
		if (playerHealth.currentHealth <=0)
        {
            anim.SetTrigger ("GameOver");
        }
	}
    /// <summary>
    /// Forwards to GameManager.playerDead, which saves, shows an ad and loads scene 0.
    /// </summary>
    public void playerDead()
    {
        gameManager.playerDead();
    }
}
