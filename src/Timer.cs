/*
 * Shows elapsed play time: Update adds time only while the game is active and writes it rounded to
 * whole seconds. Restart sets it back to zero, and player death copies it into the score text.
 * Both handlers are added to GameManager in Awake, so GameManager's Awake must run first.
 */
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timerText;
    [SerializeField] private TextMeshProUGUI scoreText;

    private float timerTime;
    
    private void ResetTimer()
    {
        timerTime = 0;
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        // Mathf.Round rounds halves to the even number, so 2.5 shows 2.
        timerText.text = Mathf.Round(timerTime).ToString();
    }

    private void IncreaseTimer()
    {
        if (!GameManager.Instance.IsGameActive())
            return;

        timerTime += Time.deltaTime;
    }
    private void Update()
    {
        IncreaseTimer();
        UpdateTimer();
    }

    private void Start()
    {
        ResetTimer();
    }

    public void SetCurrentScoreText()
    {
        scoreText.text = "Your score: " + Mathf.Round(timerTime).ToString();
    }

    private void Awake()
    {
        GameManager.Instance.OnRestartPressed += ResetTimer;

        GameManager.Instance.OnPlayerDeath += SetCurrentScoreText;
    }
}
