/*
 * Links the player's health to its swords. References are cached in Start, and CanGetDamage passes
 * damage on to PlayerHealth only when the sword holder reports no swords.
 */
using UnityEngine;

public class Player : Character
{

    PlayerHealth health;
    PlayerSwordHolder swordHolder;

    private void Init()
    {
        health = GetComponent<PlayerHealth>();
        swordHolder = GetComponentInChildren<PlayerSwordHolder>();

    }

    public void CanGetDamage(float damage)
    {
        // With even one sword held, the damage is dropped entirely.
        if (swordHolder.GetSwordsCount() <= 0)
        {
            health.TakeDamage(damage);



        }

    }

    public void Start()
    {
        Init();

    }



}
