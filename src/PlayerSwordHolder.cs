/*
 * Grows the player's ring of swords. Each physics step it looks for bonus pickups within
 * checkDistance. For each one it plays the effect and sounds, removes the pickup and adds a new
 * sword, which is spread with the others and parented to the holder. Player reads the sword count
 * to decide whether damage gets through.
 */
using UnityEngine;

public class PlayerSwordHolder : CharacterSwordHolder
{
    [SerializeField] float checkDistance;
    [SerializeField] private Sword swordPrefab;
    [SerializeField] private ParticleSystem newSwordCollect;


    [SerializeField] private PlayerAudio playerAudio;
    


    private void Start()
    {
        // Created in Start, which Unity runs before this object's first FixedUpdate, so FindSword
        // has a list to add to.
        swords = new();
    }

    private void FixedUpdate()
    {
        FindSword();
    }

    private void FindSword()
    {
        Collider2D[] findNewSwordApplier = Physics2D.OverlapCircleAll(transform.position, checkDistance);

        foreach (Collider2D col in findNewSwordApplier)
        {
            if (col.gameObject.GetComponent<NewSwordApplier>())
            {
                col.gameObject.GetComponent<NewSwordApplier>().ShowPuziriki();
                // The bonus is switched off at once, before it is destroyed, so it cannot be picked up
                // again.
                col.gameObject.SetActive(false);
                Destroy(col.gameObject);
                playerAudio.RunPoopSound();
                newSwordCollect.Play();

                Sword newSword = CreateNewSword(swordPrefab);
                // The new sword is already in the list, so the even spread includes it.
                ReplaseSwords();
                SetSwordParent(newSword);
            }
        }
    }

    public int GetSwordsCount()
    {
        return swords.Count;
    }




}
