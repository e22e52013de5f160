/*
 * Shows the lose screen when the player dies and hides it on restart, using GameManager events.
 */
using UnityEngine;

public class LoseScreen : BaseScreen
{
    [SerializeField] private GameObject loseScreen;

    void Awake()
    {
        // If there is no GameManager, nothing subscribes and the screen never toggles.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.OnPlayerDeath += ShowScreen;
            GameManager.Instance.OnRestartPressed += HandleRestartPressed; //when player press restart button
        }
    }

    private void HandleRestartPressed()
    {
        SetActive(false, loseScreen);
    }
    private void ShowScreen() { SetActive(true, loseScreen); }
}
