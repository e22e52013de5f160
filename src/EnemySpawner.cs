/*
 * Spawns enemies on a timer. While the game is active the timer fires OnTimerReset every maxTimer
 * seconds. A random point in spawnArea is kept only if it is farther than minDis from the player,
 * and a roll then chooses a plain enemy or one with swords.
 */
using System;
using UnityEngine;

public class EnemySpawner : DefaultSpawner
{
    public Action OnTimerReset;

    [SerializeField] private Enemy enemyPrefab;
    [SerializeField] private EnemyWithSwords enemyWithSwordsPrefab;


    [SerializeField] private Collider2D spawnArea;
    [SerializeField] private float minDis;

    [SerializeField] private float maxTimer;
    private float currentTimer;

    private Player player;

    [SerializeField] private int defaultSpawnChance;
    [SerializeField] private int increaseChance;
    private int currentSpawnChance;
    private void Update()
    {
        if (!GameManager.Instance.IsGameActive())
            return;

        currentTimer += Time.deltaTime;
        if (currentTimer >= maxTimer)
        {
            currentTimer = 0f;

            OnTimerReset?.Invoke();
        }
    }
    private void Awake()
    {
        // Subscribed in Awake so the spawn handler is ready before Update can fire the event.
        OnTimerReset += OnTimerReset_EnemySpawner;
    }

    private void Start()
    {
        currentTimer = 0;
        player = FindFirstObjectByType<Player>();
    }

    private void OnTimerReset_EnemySpawner()
    {
        Vector2 spawnPoint = GenerateSpawnPoint(spawnArea);

        if (CheckDistance(player.transform, minDis, spawnPoint))
        {
            SpawnRandomEnemy(spawnPoint);
        }

    }
    private void SpawnRandomEnemy(Vector2 pos)
    {
        // A roll above currentSpawnChance spawns a plain enemy and raises the chance by
        // increaseChance; otherwise a sword enemy spawns and the chance returns to
        // defaultSpawnChance. With chance 20 and increase 10, roll 55 gives a plain enemy and
        // chance 30, then roll 15 gives a sword enemy.
        if (GenerateSpawnRate() > currentSpawnChance)
        {
            Spawn(pos, enemyPrefab);
            currentSpawnChance += increaseChance;
        }
        else
        {
            Spawn(pos, enemyWithSwordsPrefab);
            currentSpawnChance = defaultSpawnChance;

        }
    }

    private int GenerateSpawnRate()
    {
        // Integer Random.Range excludes the upper bound, so the roll is 0 to 99.
        return UnityEngine.Random.Range(0, 100);
    }

}
