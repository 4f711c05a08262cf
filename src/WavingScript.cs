/*
 * Hides its own object and asks the EnemyManager to start a wave or check spawning.
 */
using UnityEngine;

public class WavingScript : MonoBehaviour
{
    public EnemyManager enemyManager;
    public void StartWave()
    {
        gameObject.SetActive(false);
        if(enemyManager == null)
        {
        enemyManager = FindObjectOfType<EnemyManager>();
        }
        enemyManager.Spawn();
    }
    public void GreatingFinished()
    {
        gameObject.SetActive(false);
        // Needs enemyManager set, either in the Inspector or by an earlier StartWave call.
        enemyManager.CheckSpawn();
    }
}
