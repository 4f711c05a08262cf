using UnityEngine;

/// <summary>
/// Attack of one enemy. While the player is within its reach (its trigger collider touching the
/// player), it deals attackDamage once every timeBetweenAttacks seconds of game time, as long as
/// the player has health left.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;
    public int attackDamage = 10;

    PlayerHealth playerHealth;
    bool playerInRange;
    float timer;

    void Awake ()
    {
        playerHealth = FindObjectOfType<PlayerHealth>();
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.gameObject == playerHealth.gameObject)
            playerInRange = true;
    }

    void OnTriggerExit (Collider other)
    {
        if (other.gameObject == playerHealth.gameObject)
            playerInRange = false;
    }

    void Update ()
    {
        // deltaTime is 0 while time stands still, so no attack lands then.
        timer += Time.deltaTime;

        if (timer >= timeBetweenAttacks && playerInRange && playerHealth.currentHealth > 0)
        {
            timer = 0f;
            playerHealth.TakeDamage (attackDamage);
        }
    }
}
