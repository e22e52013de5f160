/*
 * Follows the player each physics step while the game is active, easing toward its position rather
 * than snapping.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    [SerializeField] private Transform player;
    private Camera camera;

    [SerializeField] private float moveSpeed;

    private void Start()
    {
        camera = Camera.main;
    }

    public void FixedUpdate()
    {
        if (!GameManager.Instance.IsGameActive())
            return;
        // In FixedUpdate Time.deltaTime is the fixed step, so with moveSpeed 5 and a 0.02 step the
        // camera covers 10% of the remaining distance each step.
        Vector3 target = Vector3.Lerp(transform.position, player.position, Time.deltaTime * moveSpeed);

        // Z is pinned at -10 so the camera stays in front of the 2D scene.
        transform.position = (new Vector3(target.x, target.y, -10));
    }
}
