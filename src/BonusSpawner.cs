/*
 * Spawns bonus pickups on a timer. Update adds time only while the game is active, and each time
 * maxTimer is reached it resets to zero and fires OnTimerReset. The subscribed handler picks a
 * random point in spawnArea's bounds and spawns a bonus there unless the point is within minDis of
 * the player.
 */
using System;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;

public class BonusSpawner : DefaultSpawner
{
    
    public Action OnTimerReset;

    [SerializeField] private NewSwordApplier bonusPrefab;
    [SerializeField] private Collider2D spawnArea;
    [SerializeField] private float minDis;

    [SerializeField] private float maxTimer;
    private float currentTimer;

    private Player player;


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
    private  void Awake()
    {
        // Subscribed in Awake so the handler is in place before the first Update can raise the
        // event; other listeners can add themselves to the same public action.
        OnTimerReset += OnTimerReset_BonusSpawner;
    }

    private void Start()
    {
        currentTimer = 0;
        player = FindFirstObjectByType<Player>();
    }

    private void OnTimerReset_BonusSpawner()
    {
        Vector2 spawnPoint = GenerateSpawnPoint(spawnArea);

        // A point too close to the player is dropped rather than retried, so that interval
        // produces no bonus.
        if (CheckDistance(player.transform, minDis, spawnPoint))
        {
            Spawn(spawnPoint, bonusPrefab);
        }

    }

}
