/*
 * Gives an enemy swordsCount swords when it starts. The list is sized up front, and each sword is
 * created, registered and parented to the holder. All of them are then spread evenly by
 * ReplaseSwords.
 */
using UnityEngine;

public class EnemyWSSwordHolder : CharacterSwordHolder
{
    [SerializeField] private int swordsCount;
    [SerializeField] private Sword swordPrefab;

    private void Start()
    {
        CreateSwords();
    }

    private void CreateSwords()
    {
        swords = new(swordsCount);

        for (int i = 0; i < swordsCount; i++)
        {
            Sword newSword = CreateNewSword(swordPrefab);
            SetSwordParent(newSword);
        }

        ReplaseSwords();
    }
}
