/*
 * Shows the in-game screen object during play and hides it on pause or on player death, using
 * GameManager events that Awake subscribes to.
 */
using UnityEngine;

public class GameScreen : BaseScreen
{
    [SerializeField] private GameObject gameScreen;

    void Awake()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.OnPausePressed += HandledPausePressed;
            GameManager.Instance.OnContinuePressed += HandledContinuePressed;
            // Player death reuses the pause handler, so the screen hides the same way.
            GameManager.Instance.OnPlayerDeath += HandledPausePressed;
        }
        else
        {
            Debug.LogError("GameManager instance is not initialized yet.");
        }
    }

    private void Start()
    {
        HandledContinuePressed();
    }

    private void HandledPausePressed()
    {
        SetActive(false, gameScreen);
    }

    private void HandledContinuePressed()
    {
        SetActive(true, gameScreen);
    }
}
