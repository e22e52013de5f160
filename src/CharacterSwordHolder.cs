/*
 * Keeps the list of swords a character owns. New swords are instantiated, registered and parented
 * here, and removed swords are destroyed. After each change the remaining swords are spread evenly
 * around the holder by rotation. Subclasses must create the list before any of these methods run.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CharacterSwordHolder : Character
{
    protected List<Sword> swords;

    public virtual void ReplaseSwords()
    {
        // Computed in integers before the float conversion; with 3 swords each sits 120 degrees
        // from the last, with the first sword's current angle as the starting offset.
        float dif = 360 / swords.Count;
        float offset = swords[0].transform.rotation.eulerAngles.z;

        for (int i = 0; i < swords.Count; i++)
        {
            swords[i].transform.rotation = Quaternion.Euler(0f, 0f, offset + i * dif);
        }
    }

    public virtual void RemoveSword(Sword sword)
    {
        swords.Remove(sword);
        Destroy(sword.gameObject);

        // Returns on an empty list because ReplaseSwords divides by the count and reads the first
        // sword.
        if (swords.Count == 0)
            return;

        ReplaseSwords();
    }

    public virtual Sword CreateNewSword(Sword swordPrefab)
    {
        Sword newSword = Instantiate(swordPrefab);
        // The sword removes itself from this holder, and is destroyed, whenever its
        // OnSwordsCollision event fires.
        newSword.OnSwordsCollision += RemoveSword;
        swords.Add(newSword);
        return newSword;
    }

    public virtual void SetSwordParent(Sword newSword)
    {
        newSword.Parent = gameObject;
        newSword.transform.parent = transform;
        // Places the sword at the holder's origin; assigning the parent beforehand keeps its world
        // rotation.
        newSword.transform.localPosition = Vector3.zero;
    }



}
