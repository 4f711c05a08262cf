/*
 * Shows the current score every frame. When the score passes highScore it raises highScore and
 * requests a save with canWait true, so most frames of a rising score cause no write.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

    public static int score;          
    public static int highScore;
    Text text;  
    public GameManager gameManager;
    private FirebaseManager firebaseManager;
    

    void Start ()
    {
        text = GetComponent <Text> ();
        gameManager = FindObjectOfType<GameManager>();
        firebaseManager = FindObjectOfType<FirebaseManager>();
    }
    void Update ()
    {
        text.text = "Score: " + score;
        if (score > highScore) {
            highScore = score;
            SavingManager.saveData (gameManager, firebaseManager, true);
        }
    }
}
