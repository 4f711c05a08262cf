/*
 * Tracks one enemy's health, starting at startingHealth in Awake. TakeDamage subtracts each hit,
 * and at zero or below it runs Death once. Death lowers the EnemyManager count matching enemyType,
 * adds scoreValue to the shared static score and destroys the object.
 */
using UnityEngine;

/// <summary>
/// Health of one enemy. On death it lowers its kind's EnemyManager counter, adds its score value
/// and is destroyed.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    public enum EnemyType { Bunny, Bear, Hellephant, Robot, Alien, Spider }

    public EnemyType enemyType;
    public int startingHealth = 100;
    public int currentHealth;
    public int scoreValue = 10;

    bool isDead;

    void Awake ()
    {
        currentHealth = startingHealth;
    }

    public void TakeDamage (int amount, Vector3 hitPoint)
    {
        // After death, further hits do nothing, so the count and score change only once per enemy.
        if (isDead)
            return;

        currentHealth -= amount;

        // Overkill still kills: a 100-health bunny hit by a 200-damage shot drops to -100 and
        // dies.
        if (currentHealth <= 0)
        {
            Death ();
        }
    }

    void Death ()
    {
        isDead = true;

        EnemyManager enemyManager = FindObjectOfType<EnemyManager>();
        switch (enemyType)
        {
            case EnemyType.Bunny: enemyManager.bunnyCount--; break;
            case EnemyType.Bear: enemyManager.bearCount--; break;
            case EnemyType.Hellephant: enemyManager.hellephantCount--; break;
            case EnemyType.Robot: enemyManager.robotCount--; break;
            case EnemyType.Alien: enemyManager.alienCount--; break;
            case EnemyType.Spider: enemyManager.spiderCount--; break;
        }

        ScoreManager.score += scoreValue;
        Destroy (gameObject);
    }
}
