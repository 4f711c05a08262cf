using System;
using UnityEngine;

public class HealManager : MonoBehaviour
{
    public PlayerHealth playerHealth;            
    public GameObject Heart;                
    public float spawnTime ;           
    public Transform[] spawnPoints;         
    public int heartCount;
    bool firstTime;

    void Start ()
    {
        firstTime = true;
        heartCount =0;
        // Call the Spawn function after a delay of the spawnTime and then continue to call after the same amount of time.
        InvokeRepeating ("Spawn", 1f, spawnTime);
    }
    void Spawn ()
    {
        if (!firstTime) {
            // If the player has no health left...
            if (playerHealth.currentHealth <= 0f) {
                // ... exit the function.
                return;
            }

            // Find a random index between zero and one less than the number of spawn points.
            int spawnPointIndex = UnityEngine.Random.Range (0, spawnPoints.Length);
            // Only one heart exists at a time. HeartScript lowers the count on pickup.
            if (heartCount ==0)
            {
                heartCount ++;
                // Create an instance of the heart prefab at the randomly selected spawn point's position and rotation.
                Instantiate (Heart, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
            }
        }
        firstTime = false;
	}

}
