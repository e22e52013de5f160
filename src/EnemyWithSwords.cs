/*
 * Enemy subtype with no added behaviour, used by EnemySpawner as the sword-carrying prefab type.
 */
using UnityEngine;

public class EnemyWithSwords : Enemy
{
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
}
