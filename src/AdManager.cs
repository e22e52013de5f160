/*
 * Counts down from maxAddsDelay only while GameManager reports the game active. On reaching zero
 * it shows a fullscreen ad through YandexGame and restarts the countdown, so with maxAddsDelay 120
 * an ad appears after every 120 seconds of active play.
 */
using TMPro;
using UnityEngine;
using YG;

public class AdManager : MonoBehaviour
{
    [SerializeField] private float maxAddsDelay;
    [SerializeField] private TextMeshProUGUI warningText;
    private float currentDelay;

    private void Start()
    {
        ResetDelay();
    }

    void ResetDelay()
    {
        currentDelay = maxAddsDelay;
        warningText.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (!GameManager.Instance.IsGameActive())
            return;

        currentDelay -= Time.deltaTime;

        if (currentDelay <= 0)
        {
            Time.timeScale = 0;
            YandexGame.FullscreenShow();

            ResetDelay();

            Time.timeScale = 1;
        }
    }
}
