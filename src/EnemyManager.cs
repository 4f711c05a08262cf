/*
 * Runs a wave-based enemy spawner. Spawn reads the static waveNumber, picks how many of each of
 * six enemy types to create, and starts a coroutine that creates them one by one at random spawn
 * points, raising a per-type counter for each. Update sums those counters; once the coroutine has
 * set waved and the sum reads zero, it plays a greeting, advances waveNumber and clears waved so
 * the next Spawn call is accepted. CheckSpawn shows the "Wave N" label, reconciles the score with
 * waveScore and saves progress. waveNumber and waveScore are static, so they outlive this
 * component, and both CheckSpawn and Spawn stop before saving or spawning once the player's health
 * is zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Updates everyframe and controls enemy spawns and waves
/// </summary>
public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// GameObject references for the Text UI element which display names of enemies
    /// </summary>
    public UnityEngine.UI.Text mobNametext;
    
    /// <summary>
    /// GameObject references for the Text UI element which display waveNumber
    /// </summary>
    public UnityEngine.UI.Text waveText;
    /// <summary>
    /// GameObject references for the Text UI element which display greating
    /// </summary>
    public UnityEngine.UI.Text greatingText;
    /// <summary>
    /// Index of the current wave.
    /// </summary>
    public static int waveNumber = 0;
    /// <summary>
    /// Score reached at the start of the current wave.
    /// </summary>
    public static int waveScore = 0;
    /// <summary>
    /// Reference to the Game Manager.
    /// </summary>
    public GameManager gameManager;

    /// <summary>
    /// Reference to the Score Manager.
    /// </summary>
    public ScoreManager ScoreManager;

    /// <summary>
    /// Reference to the PlayerHealth object.
    /// </summary>
    public PlayerHealth playerHealth;

    //References for each enemy game object
    public GameObject bunnyEnemy;
    public GameObject bearEnemy;
    public GameObject hellephantEnemy;
    public GameObject robotEnemy;
    public GameObject alienEnemy;
    public GameObject spiderEnemy;
    
    /// <summary>
    /// Reference for the AudioSource to play the audio
    /// </summary>
    public AudioSource audioSource;
    /// <summary>
    /// audioClips array to store audio clips
    /// </summary>
    public AudioClip[] audioClips;
    /// <summary>
    /// textClips array to store strings
    /// </summary>
    public string[] textClips;
    /// <summary>
    /// Boolean to manage the wave state
    /// </summary>
    private bool waved;
    /// <summary>
    /// Time interval to spawn enemies
    /// </summary>
    public float spawnTime;
    /// <summary>
    /// Variables that store possible positions for enemeis spawn
    /// </summary>
    public Transform[] spawnPoints;

    //counts how many enemies of a certain type are currently alive
    public int bunnyCount;
    /// <summary>
    /// The Spawn coroutine raises each counter by one per instance. This class never lowers them,
    /// so a wave only counts as cleared once all six are brought back to zero from outside this
    /// class.
    /// </summary>
    public int bearCount;
    public int hellephantCount;
    public int robotCount;
    public int alienCount;
    public int spiderCount;



    /// <summary>
    /// Start method to initialize variables, 
    /// checks if game manager is not assigned, assigns if not assigned and shows waves
    /// </summary>
    void Start()
    {
        bunnyCount = 0;
        bearCount = 0;
        hellephantCount = 0;
        alienCount = 0;
        spiderCount = 0;
        // Replaces any AudioSource assigned in the Inspector with the one on this GameObject;
        // playSound plays through this reference.
        audioSource = GetComponent<AudioSource>();
        // The scene is searched only when nothing was assigned; CheckSpawn passes gameManager into
        // the save call.
        if (gameManager == null)
        {
            gameManager = GameObject.FindObjectOfType<GameManager>();
        }
        // Cleared first so Update cannot end a wave until a Spawn coroutine has finished and set
        // it again.
        waved = false;
        CheckSpawn();
        // The name label appears after a two-second delay, and only for the wave indices playName
        // allows.
        StartCoroutine(playName(true));
        // Leaves both values at the larger of the two. A score of 120 with waveScore 80 raises
        // waveScore to 120, while a score of 50 with waveScore 80 puts the score back to 80.
        // Unlike the same step in CheckSpawn, this runs even without a waveText or with the player
        // dead.
        if (ScoreManager.score > waveScore)
        {
            waveScore = ScoreManager.score;
        } 
        else
        {
            ScoreManager.score = waveScore;
        } 
        
    }
    /// <summary>
    /// Update function to update the wave state every frame and plays sound when wave is over.
    /// </summary>
    void Update()
    {
        // Recomputed every frame from the six counters rather than kept as a running total.
        int totalCount = bunnyCount + bearCount + hellephantCount + robotCount + alienCount + spiderCount;
        // The waved check matters because enemies appear 0.2 seconds apart, so the sum can read
        // zero between spawns if every enemy so far is gone. Clearing waved below also keeps this
        // block from running again on the next frame while the sum is still zero, so waveNumber
        // advances once per wave.
        if (waved && totalCount == 0)
        {
            StartCoroutine(playSound());
            waveNumber++;
            waved = false;
        }
    }

    /// <summary>
    /// Coroutine to handle the sound and display the greeting
    /// </summary>
    IEnumerator playSound()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length minus 1. The same index selects the text, so textClips needs at least as many
        // entries as audioClips for each clip to keep its matching line.
        int index = Random.Range(0, audioClips.Length);
        audioSource.clip = audioClips[index];
        greatingText.text = textClips[index];
        // The text is set at once, but the label and the sound only appear after one second.
        yield return new WaitForSeconds(1f);
        greatingText.gameObject.SetActive(true);
        audioSource.Play();
    }

    /// <summary>
    /// CheckSpawn method to handle the UI and save progress
    /// </summary>
    public void CheckSpawn()
    {
        if (playerHealth.currentHealth <= 0f)
        {
            return;
        }

        // The label, the score reconciliation and the save all sit under this check, so without a
        // waveText none of them happen here.
        if (waveText != null)
        { 
            // waveNumber is zero-based: 0 shows "Wave 1" and 20 shows "Wave 21".
            waveText.text = "Wave " + (waveNumber + 1);
            if (ScoreManager.score > waveScore)
            {
                waveScore = ScoreManager.score;
            }
            else
            {
                ScoreManager.score = waveScore;
            }
            // Saving comes after the score is reconciled, so the stored score matches waveScore.
            // The FirebaseManager is looked up in the scene on every call rather than held in a
            // field.
            SavingManager.saveData(gameManager, FindObjectOfType<FirebaseManager>(), false);
            // Spawn hides this label again when the wave actually starts.
            waveText.gameObject.SetActive(true);
        }
        
    }
    /// <summary>
    /// Coroutine to handle the name displaying
    /// </summary>
    IEnumerator playName(bool firstTime)
    {
        // waveNumber is read after the wait, so a change made during these two seconds decides
        // whether the label shows.
        yield return new WaitForSeconds(2f);
        if (firstTime)
        {
            // For first-time calls, the listed wave indices keep the name label hidden; any other
            // waveNumber shows it.
            if (waveNumber != 0 && waveNumber != 21 && waveNumber != 31 && waveNumber != 44 && waveNumber != 60 && waveNumber != 75)
            {
                mobNametext.gameObject.SetActive(true);
            }
        }
        else
        {
            mobNametext.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Spawn based on current wavenumber
    /// </summary>
    public void Spawn()
    {
        // Both labels are hidden before the health check, so they are cleared even when no wave is
        // started.
        if (waveText != null)
        {
            waveText.gameObject.SetActive(false);
        }
        if (greatingText != null)
        {
            greatingText.gameObject.SetActive(false);
        }

        if (playerHealth.currentHealth <= 0f)
        {
            return;
        }

        // waved only becomes true at the end of the spawn coroutine and is cleared by Update, so
        // this blocks a new wave while the previous one is fully spawned but not yet cleared.
        // While enemies are still being spawned, waved is still false and a second call gets
        // through.
        if (waved == false)
        {
            // The score is reset to 0 on the first wave and otherwise restored to waveScore, so
            // each wave starts counting from the value saved by the last reconciliation.
            if (waveNumber == 0)
                ScoreManager.score = 0;
            else
                ScoreManager.score = waveScore;
            // Cases 0 to 60 are fixed rows of bunny, bear, hellephant, robot, alien and spider
            // counts; case 25, for example, spawns 8 + 8 + 9 = 25 enemies. Waves 10, 20, 30, 40
            // and 50 show the name label at once and spawn only the type first appearing there: 2
            // bears, 2 hellephants, 3 robots, 4 aliens and 6 spiders.
            switch(waveNumber)
            {
                case 0:
                    // Only wave 0 starts playName from this switch; because firstTime is true, it
                    // checks waveNumber against its list after two seconds.
                    StartCoroutine(playName(true));
                    StartCoroutine(Spawn(1, 0, 0, 0, 0, 0));
                    break;
                case 1:
                    StartCoroutine(Spawn(2, 0, 0, 0, 0, 0));
                    break;
                case 2:
                    StartCoroutine(Spawn(4, 0, 0, 0, 0, 0));
                    break;
                case 3:
                    StartCoroutine(Spawn(6, 0, 0, 0, 0, 0));
                    break;
                case 4:
                    StartCoroutine(Spawn(7, 0, 0, 0, 0, 0));
                    break;
                case 5:
                    StartCoroutine(Spawn(8, 0, 0, 0, 0, 0));
                    break;
                case 6:
                    StartCoroutine(Spawn(9, 0, 0, 0, 0, 0));
                    break;
                case 7:
                    StartCoroutine(Spawn(10, 0, 0, 0, 0, 0));
                    break;
                case 8:
                    StartCoroutine(Spawn(11, 0, 0, 0, 0, 0));
                    break;
                case 9:
                    StartCoroutine(Spawn(12, 0, 0, 0, 0, 0));
                    break;

                case 10:  
                    mobNametext.gameObject.SetActive(true);
                    StartCoroutine(Spawn(0, 2, 0, 0, 0, 0));
                    
                    break;
                case 11:
                    StartCoroutine(Spawn(2, 4, 0, 0, 0, 0));
                    break;
                case 12:
                    StartCoroutine(Spawn(4, 6, 0, 0, 0, 0));
                    break;
                case 13:
                    StartCoroutine(Spawn(6, 8, 0, 0, 0, 0));
                    break;
                case 14:
                    StartCoroutine(Spawn(6, 8, 0, 0, 0, 0));
                    break;
                case 15:
                    StartCoroutine(Spawn(8, 10, 0, 0, 0, 0));
                    break;
                case 16:
                    StartCoroutine(Spawn(8, 10, 0, 0, 0, 0));
                    break;
                case 17:
                    StartCoroutine(Spawn(10, 12, 0, 0, 0, 0));
                    break;
                case 18:
                    StartCoroutine(Spawn(10, 12, 0, 0, 0, 0));
                    break;
                case 19:
                    StartCoroutine(Spawn(12, 14, 0, 0, 0, 0));
                    break;
                case 20: 
                    mobNametext.gameObject.SetActive(true);
                    StartCoroutine(Spawn(0, 0, 2, 0, 0, 0));
                    break;
                case 21:
                    StartCoroutine(Spawn(4, 4, 6, 0, 0, 0));
                    break;
                case 22:
                    StartCoroutine(Spawn(5, 5, 7, 0, 0, 0));
                    break;
                case 23:
                    StartCoroutine(Spawn(6, 6, 7, 0, 0, 0));
                    break;
                case 24:
                    StartCoroutine(Spawn(7, 7, 8, 0, 0, 0));
                    break;
                case 25:
                    StartCoroutine(Spawn(8, 8, 9, 0, 0, 0));
                    break;
                case 26:
                    StartCoroutine(Spawn(9, 9, 10, 0, 0, 0));
                    break;
                case 27:
                    StartCoroutine(Spawn(10, 10, 11, 0, 0, 0));
                    break;
                case 28:
                    StartCoroutine(Spawn(11, 11, 12, 0, 0, 0));
                    break;
                case 29:
                    StartCoroutine(Spawn(12, 12, 13, 0, 0, 0));
                    break;
                case 30: 
                    mobNametext.gameObject.SetActive(true);
                    StartCoroutine(Spawn(0, 0, 0, 3, 0, 0));
                    break;
                case 31:
                    StartCoroutine(Spawn(4, 4, 4, 6, 0, 0));
                    break;
                case 32:
                    StartCoroutine(Spawn(5, 5, 5, 7, 0, 0));
                    break;
                case 33:
                    StartCoroutine(Spawn(6, 6, 6, 8, 0, 0));
                    break;
                case 34:
                    StartCoroutine(Spawn(7, 7, 7, 9, 0, 0));
                    break;
                case 35:
                    StartCoroutine(Spawn(8, 8, 8, 10, 0, 0));
                    break;
                case 36:
                    StartCoroutine(Spawn(9, 9, 9, 11, 0, 0));
                    break;
                case 37:
                    StartCoroutine(Spawn(10, 10, 10, 12, 0, 0));
                    break;
                case 38:
                    StartCoroutine(Spawn(11, 11, 11, 13, 0, 0));
                    break;
                case 39:
                    StartCoroutine(Spawn(12, 12, 12, 14, 0, 0));
                    break;
                
                case 40: 
                    mobNametext.gameObject.SetActive(true);
                    StartCoroutine(Spawn(0, 0, 0, 0, 4, 0));
                    break;
                case 41:
                    StartCoroutine(Spawn(5, 5, 5, 5, 7, 0));
                    break;
                case 42:
                    StartCoroutine(Spawn(6, 6, 6, 6, 8, 0));
                    break;
                case 43:
                    StartCoroutine(Spawn(7, 7, 7, 7, 9, 0));
                    break;
                case 44:
                    StartCoroutine(Spawn(8, 8, 8, 8, 10, 0));
                    break;
                case 45:
                    StartCoroutine(Spawn(9, 9, 9, 9, 11, 0));
                    break;
                case 46:
                    // From this wave on, no more bunnies are spawned in the fixed table.
                    StartCoroutine(Spawn(0, 10, 10, 10, 12, 0));
                    break;
                case 47:
                    StartCoroutine(Spawn(0, 11, 11, 11, 13, 0));
                    break;
                case 48:
                    StartCoroutine(Spawn(0, 12, 12, 12, 14, 0));
                    break;
                case 49:
                    StartCoroutine(Spawn(0, 13, 13, 13, 15, 0));
                    break;
                    
                case 50: 
                    mobNametext.gameObject.SetActive(true);
                    StartCoroutine(Spawn(0, 0, 0, 0, 0, 6));
                    break;
                // From this wave on, bears are dropped as well, up to wave 60.
                case 51:
                    StartCoroutine(Spawn(0, 0, 8, 8, 8, 6));
                    break;
                case 52:
                    StartCoroutine(Spawn(0, 0, 9, 9, 9, 7));
                    break;
                case 53:
                    StartCoroutine(Spawn(0, 0, 9, 9, 9, 9));
                    break;
                    
                
                case 54:
                    StartCoroutine(Spawn(0, 0, 8, 8, 9, 11));
                    break;
                    
                
                case 55:
                    StartCoroutine(Spawn(0, 0, 7, 7, 10, 13));
                    break;
                    
                
                case 56:
                    StartCoroutine(Spawn(0, 0, 8, 8, 11, 14));
                    break;
                    
                
                case 57:
                    StartCoroutine(Spawn(0, 0, 9, 9, 12, 15));
                    break;
                    
                
                case 58:
                    StartCoroutine(Spawn(0, 0, 10, 10, 13, 16));
                    break;
                    
                
                case 59:
                    StartCoroutine(Spawn(0, 0, 11, 11, 13, 17));
                    break;
                    
                
                // The last fixed wave: 5 + 5 + 12 + 14 + 16 + 18 = 70 enemies.
                case 60:
                    StartCoroutine(Spawn(5, 5, 12, 14, 16, 18));
                    break;

                // Every waveNumber above 60 lands here. Because the integer Random.Range excludes
                // its maximum, the counts are 1–4, 5–9, 10–14, 10–14, 15–19 and 20–24, giving 61
                // to 98 enemies, drawn fresh for each wave.
                default:
                    StartCoroutine(Spawn(
                        (Random.Range(1, 5)),
                        (Random.Range(5, 10)),
                        (Random.Range(10, 15)),
                        (Random.Range(10, 15)),
                        (Random.Range(15, 20)),
                        (Random.Range(20, 25))));
                    break;
            }
        }   
    }

    /// <summary>
    /// Main spawn method which spawns enemies of different type
    /// </summary>
    /// <param name="bunnySpawnCount"> Value for spawning bunnyEnemy.</param>
    /// <param name="bearSpawnCount"> Value for spawning bearEnemy.</param>
    /// <param name="hellephantSpawnCount"> Value for spawning hellephantEnemy.</param>
    /// <param name="robotSpawnCount"> Value for spawning robotEnemy.</param>
    /// <param name="alienSpawnCount"> Value for spawning alienEnemy.</param>
    /// <param name="spidersSpawnCount"> Value for spawning spiderEnemy.</param>
    IEnumerator Spawn(int bunnySpawnCount, int bearSpawnCount, int hellephantSpawnCount, int robotSpawnCount, int alienSpawnCount, int spidersSpawnCount)
    {
        
        // Types are spawned in a fixed order, all bunnies first, then bears, and so on, with a
        // 0.2-second pause after each enemy. A wave of n enemies therefore takes about 0.2n
        // seconds; wave 60's 70 enemies take about 14 seconds.
        for (int i = 0; i < bunnySpawnCount; i++)
        {
            // A new random point is drawn for every enemy, so points can repeat. The same index
            // supplies both position and rotation.
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(bunnyEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            // The counter rises right after Instantiate, so Update counts the enemy as alive from
            // the frame it appears.
            bunnyCount++;
            yield return new WaitForSeconds(0.2f);
        }

        for (int i = 0; i < bearSpawnCount; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(bearEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            bearCount++;
            yield return new WaitForSeconds(0.2f);
        }

        for (int i = 0; i < hellephantSpawnCount; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(hellephantEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            hellephantCount++;
            yield return new WaitForSeconds(0.2f);
        }

        for (int i = 0; i < robotSpawnCount; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(robotEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            robotCount++;
            yield return new WaitForSeconds(0.2f);
        }

        for (int i = 0; i < alienSpawnCount; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(alienEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            alienCount++;
            yield return new WaitForSeconds(0.2f);
        }

        for (int i = 0; i < spidersSpawnCount; i++)
        {
            int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            Instantiate(spiderEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            spiderCount++;
            yield return new WaitForSeconds(0.2f);
        }
        // waved turns true only once the last enemy of the wave exists, which lets Update end the
        // wave as soon as the counters fall back to zero.
        waved = true;
    }
}
