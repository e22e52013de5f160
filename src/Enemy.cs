/*
 * Enemy component holding the contact damage that PlayerHealth reads when an enemy touches the
 * player.
 */
using UnityEngine;

public class Enemy : Character
{
    [SerializeField] private float damage;

    public float GetDamage()
    {
        return damage;
    }
}
