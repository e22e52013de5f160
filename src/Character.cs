/*
 * Empty abstract base that the health, movement, sword-holder, enemy and player classes derive
 * from.
 */
using UnityEngine;

public abstract class Character : MonoBehaviour
{
}
