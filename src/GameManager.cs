/*
 * Central game state and event hub: a static instance exposes whether play is active, and public
 * actions carry pause, continue, restart and player-death events to any subscriber. Start runs a
 * restart, which clears enemies and bonuses and then fires continue, so play becomes active only
 * then; pause and death set it inactive. Other components subscribe in their own Awake through
 * Instance, so this Awake has to run first.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The first instance wins; a later one only logs a warning and is not reachable through
    /// Instance, though it still wires handlers onto its own events.
    /// </summary>
    private static GameManager instance;
    /// <summary>
    /// False until the first restart fires continue, so code gated on IsGameActive does nothing
    /// before this Start runs.
    /// </summary>
    private bool isActive = false;


    public Action OnPausePressed;
    public Action OnContinuePressed;
    public Action OnRestartPressed;
    public Action OnPlayerDeath;

    private void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("GameManager instance already exists.");
        }

        OnPausePressed += OnPausePresed_GameManager;
        OnContinuePressed += OnContinuePressed_GameManager;
        OnPlayerDeath += PlayerDeath;
        OnRestartPressed += DeleteAllBonusses;
        OnRestartPressed += DeleteAllEnemies;
        // Restart ends by invoking the continue event as it stands then, with the screens' handlers
        // too, so the game becomes active after clearing the scene.
        OnRestartPressed += InokeOnContinuePressed;
    }

    public static GameManager Instance { get => instance; }

    public bool IsGameActive()
    {
        return isActive;
    }

    private void SetGameActive(bool active)
    {
        isActive = active;
    }

    public void StartGame()
    {
        RestartGame();
    }

    private void Start()
    {
        StartGame();
    }

    public void InvokeOnPausePressed()
    {
        OnPausePressed?.Invoke();
    }

    private void OnPausePresed_GameManager()
    {

        SetGameActive(false);

        Debug.Log("Ивент работает");
    }

    public void InokeOnContinuePressed()
    {
        OnContinuePressed?.Invoke();
    }

    private void OnContinuePressed_GameManager()
    {
        SetGameActive(true);
    }

    private void DeleteAllEnemies()
    {
        // Only active objects are found.
        Enemy[] enemies = GameObject.FindObjectsOfType<Enemy>();

        foreach (Enemy enemy in enemies)
            Destroy(enemy.gameObject);
    }

    private void DeleteAllBonusses()
    {
        NewSwordApplier[] bonusses = GameObject.FindObjectsOfType<NewSwordApplier>();

        foreach (NewSwordApplier bonus in bonusses)
            Destroy(bonus.gameObject);
    }

    public void StartEventOnPlayerDeath()
    {
        OnPlayerDeath?.Invoke();
    }

    private void PlayerDeath()
    {
        SetGameActive(false);
    }

    public void RestartGame()       
    {
        // Also reached from Start via StartGame, so the first round goes through the same clearing
        // and continue path as later restarts.
        OnRestartPressed?.Invoke();
    }
}
