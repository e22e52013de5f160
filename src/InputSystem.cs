using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions: the Player map, whose Walk is a 2D vector from W, A, S and D.
/// </summary>
public class InputSystem
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Walk { get; } = new InputAction(KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D);

        public void Enable()
        {
            Walk.Enable();
        }
    }
}
