/*
 * Keeps a hit-point total that Damage lowers; once it reaches zero or below, each further hit logs
 * a lost-game error.
 */
using UnityEngine;

public class Health : ALRORIOSingleton<Health> {


    public int health = 100;
    public int damage = 0;

    public void _Health(int amount)
    {
        health -= amount;
        if (health <= 0)
        {
            LoseGame();
        }
    }
    public void Damage(int amount)
    {
        _Health(amount);
    }
    public void LoseGame()
    {
        Debug.LogError("Lost Game");
    }
}
