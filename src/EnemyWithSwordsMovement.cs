/*
 * Moves exactly as EnemyMovement, adding nothing of its own.
 */
using UnityEngine;
using UnityEngine.U2D;

public class EnemyWithSwordsMovement : EnemyMovement
{

}
