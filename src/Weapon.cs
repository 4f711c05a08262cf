/*
 * Plain data for one weapon: power, fire rate, price and an unlocked flag that unlock can only
 * turn on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Weapon
{
    public float power;
    public float rate;
    public int price;
    public bool unlocked;
    public Weapon(float power, float rate, int price, bool unlocked)
    {
        this.power = power;
        this.price = price;
        this.rate= rate;
        this.unlocked = unlocked;
    }
    public void unlock()
    {
        unlocked = true;
    }
}
