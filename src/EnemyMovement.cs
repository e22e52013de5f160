/*
 * Chases the player. Each physics step the direction is the normalized vector toward the
 * PlayerMovement object, an animation trigger is chosen from it, and the shared base Move shifts
 * the enemy.
 */
using UnityEngine;


public class EnemyMovement : CharacterMovement
{

    [SerializeField] private Vector2 directionKeys;
    [SerializeField, Range(0f, 5f)] private float moveSpeed;
    [SerializeField] private Animator animator;

    private PlayerMovement player;

    private void Start()
    {
        // Found in Start, and SetDir reads it every step, so a PlayerMovement must already exist
        // in the scene when this enemy starts.
        player = FindAnyObjectByType<PlayerMovement>();
    }
    private void FixedUpdate()
    {
        Move(SetDir(), moveSpeed);
    }

    public override Vector2 SetDir()
    {
        return (player.transform.position - transform.position).normalized;
    }

    public override void Move(Vector2 dir, float moveSpeed)
    {
        if (!GameManager.Instance.IsGameActive())
            return;

        Debug.Log(dir);

        // directionKeys holds per-axis thresholds: with (0.5,0.5) a direction (0.2,-0.98) fires
        // GoDown, while a diagonal like (0.7,0.7) matches no branch and only logs.
        if (Mathf.Abs(dir.x) < directionKeys.x && dir.y < -directionKeys.y)
        {
            animator.SetTrigger("GoDown");
        }
        else if (Mathf.Abs(dir.x) < directionKeys.x && dir.y > directionKeys.y)
        {
            animator.SetTrigger("GoUp");
        }
        else if (Mathf.Abs(dir.y) < directionKeys.y && dir.x > directionKeys.x)
        {
            animator.SetTrigger("GoRight");
        }
        else if (Mathf.Abs(dir.y) < directionKeys.y && dir.x < -directionKeys.x)
        {
            animator.SetTrigger("GoLeft");
        }
        else
        {
            Debug.LogError("Ошибка в направлении enemy");
        }

        // Movement happens whichever branch ran; only the animation trigger depends on the
        // direction test.
        base.Move(dir, moveSpeed);
    }
}
