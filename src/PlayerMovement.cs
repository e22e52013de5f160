/*
 * Moves the player from input. Awake creates and enables the input actions, Start reads the
 * movement limits from boundsCollider, and each physics step clamps the position to them before
 * moving along the Walk input.
 */
using UnityEngine;


public class PlayerMovement : CharacterMovement
{
    [SerializeField] private Collider2D boundsCollider;
    [SerializeField] private float moveSpeed;

    private float xBound;
    private float yBound;
    private float yMinBound;

    InputSystem inputSystem;

    private void Awake()
    {
        inputSystem = new InputSystem();
        inputSystem.Player.Enable();
    }

    private void Start()
    {
        xBound = boundsCollider.bounds.max.x;
        yBound = boundsCollider.bounds.max.y;

        // yMinBound starts at zero, so adding the minimum gives the collider's bottom edge.
        yMinBound += boundsCollider.bounds.min.y;
    }

    private void FixedUpdate()
    {
        CheckOutOfBounds();
        Move(SetDir(), moveSpeed);
    }



    /// <summary>
    /// Normalizing keeps diagonal input from moving faster than straight input.
    /// </summary>
    public override Vector2 SetDir()
    {
        Vector2 dir = inputSystem.Player.Walk.ReadValue<Vector2>();
        return dir.normalized;
    }


    public override void Move(Vector2 dir, float moveSpeed)
    {
        base.Move(dir, moveSpeed);
    }

    private void CheckOutOfBounds()
    {
        // The x range is symmetric around zero, taken from the collider's right edge: with bounds
        // max x 8 the player stays between -8 and 8, while y runs from the bottom to the top edge.
        // Any clamp also sets z to 0.
        if (transform.position.x > xBound)
        {
            transform.position = new Vector3(xBound, transform.position.y, 0f);
        }
        if (transform.position.x<-xBound)
        {
            transform.position = new Vector3(-xBound, transform.position.y, 0f);
        }
        if (transform.position.y > yBound)
        {
            transform.position = new Vector3(transform.position.x, yBound,0f);
        }

        if (transform.position.y < yMinBound)
        {
            transform.position = new Vector3(transform.position.x, yMinBound, 0f);
        }
    }
}
