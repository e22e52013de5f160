/*
 * Shows the pause screen object on pause and hides it on continue, the inverse of GameScreen,
 * using GameManager events that Awake subscribes to.
 */
using UnityEngine;

public class PauseScreen : BaseScreen
{
    [SerializeField] private GameObject pauseScreen;

    void Awake()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.OnPausePressed += HandledPausePressed;
            GameManager.Instance.OnContinuePressed += HandledContinuePressed;
        }
        else
        {
            Debug.LogError("GameManager instance is not initialized yet.");
        }
    }

    private void Start()
    {
        // The screen starts hidden because Start runs the continue handler once.
        HandledContinuePressed();
    }

    private void HandledPausePressed()
    {
        SetActive(true, pauseScreen);
    }

    private void HandledContinuePressed()
    {
        SetActive(false, pauseScreen);
    }
}
