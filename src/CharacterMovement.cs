/*
 * Base for movement: subclasses supply a direction through SetDir, and Move shifts the transform
 * along it while the game is active.
 */
using UnityEngine;

public abstract class CharacterMovement : Character
{
    public abstract Vector2 SetDir();

    public virtual void Move(Vector2 dir, float moveSpeed)
    {
        if (!GameManager.Instance.IsGameActive())
            return;
        // Scaled by the fixed step, so it is meant to run from FixedUpdate; dir (1,0) at speed 3
        // with a 0.02 step moves 0.06 units.
        transform.position += new Vector3(dir.x, dir.y,0) * moveSpeed * Time.fixedDeltaTime;
    }

}
