/*
 * Health for sword-carrying enemies. Damage is ignored while a Sword is still found on this object
 * or its active children, and passes to the base only once all swords are gone.
 */
using UnityEngine;

public class EnemyWIthSwordsHealth : EnemyHealth
{
    private void Start()
    {
        CurrentHP = maxCurrentHp;
    }

    public override void GetDamage(float damage)
    {
        if (GetComponentInChildren<Sword>() != null)
            return;

        base.GetDamage(damage);
    }
}
