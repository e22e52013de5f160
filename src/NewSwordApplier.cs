/*
 * Marks a bonus pickup; PlayerSwordHolder finds it by this component and calls ShowPuziriki to
 * spawn its particle effect at the pickup's position.
 */
using UnityEngine;

public class NewSwordApplier : MonoBehaviour
{
    [SerializeField] private ParticleSystem puziriki;
    public void ShowPuziriki()
    {
        Instantiate(puziriki, transform.position, Quaternion.identity);
    }
}
