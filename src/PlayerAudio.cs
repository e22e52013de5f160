/*
 * Plays the player's sound effects through one AudioSource. Each method sets the source's volume
 * to the level configured for that sound just before playing its one-shot.
 */
using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
    [SerializeField] private AudioSource audioPlayer;

    [SerializeField] private AudioClip swordSlice;
    [SerializeField] private AudioClip bublePoop;

    [SerializeField, Range(0.0f, 1f)] private float sliceVolume;
    [SerializeField, Range(0.0f, 1f)] private float collisionVolume;
    [SerializeField, Range(0.0f, 1f)] private float poopVolume;

    public void RunCollisionSound()
    {
        audioPlayer.volume = collisionVolume;
        // The collision sound is whatever clip is assigned to the source itself, not a separate
        // field.
        audioPlayer.PlayOneShot(audioPlayer.clip);
    }

    public void RunSliceSound()
    {
        audioPlayer.volume = sliceVolume;
        audioPlayer.PlayOneShot(swordSlice);
    }

    public void RunPoopSound()
    {
        audioPlayer.volume = poopVolume;
        audioPlayer.PlayOneShot(bublePoop);
    }

}
