/*
 * On contact with a collider tagged Player, heals 10, lowers HealManager's heartCount so another
 * heart can spawn, and destroys itself.
 */
using System;
using UnityEngine;

public class HeartScript : MonoBehaviour
{
    public Component heart;
    void OnTriggerEnter (Collider other)
    {
        if(other.tag.Equals("Player")){
            FindObjectOfType<HealManager>().heartCount --;
            FindObjectOfType<PlayerHealth>().AddHealth(10);
            Destroy(this.gameObject);

        }
       
    }
}
