/*
 * Holds the player's health and its bar. TakeDamage either lowers health and refreshes the bar,
 * or, when the hit is lethal, fires OnHealthLoss. Its handlers log the death, refresh the bar and
 * raise GameManager's player-death event, which stops play. Restart resets health and bar through
 * handlers added to GameManager in Awake, which needs GameManager's Awake to have run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public float Health { get; private set; }
    [SerializeField] private Image healthbar;
    [SerializeField] private float maxHealth;
    public Action OnHealthLoss;
    public Action OnHealthValueChanged;

    private void Awake()
    {
        OnHealthLoss += Death;
        OnHealthLoss += ResetHealthbar;
        OnHealthLoss += GameManager.Instance.StartEventOnPlayerDeath;

        GameManager.Instance.OnRestartPressed += ResetHealth;
        GameManager.Instance.OnRestartPressed += ResetHealthbar;

        OnHealthValueChanged += ResetHealthbar;
    }

    private void Start()
    {
        ResetHealth();
        ResetHealthbar();
    }

    public void TakeDamage(float damage)
    {
        // A hit equal to the remaining health is lethal: with 5 health, damage 5 takes this
        // branch, while with 10 health and maxHealth 10, damage 3 leaves 7 and a bar fill of 0.7.
        if (Health <= 0 || Health <= damage)
        {
            Health -= damage;
            OnHealthLoss?.Invoke();
        }
        else
        {
            Health -= damage;
            Debug.Log(Health);
            OnHealthValueChanged?.Invoke();
        }

    }

    private void ResetHealth()
    {
        Health = maxHealth;
    }

    private void ResetHealthbar()
    {
        healthbar.fillAmount = Health / maxHealth;
    }

    private void Death()
    {
        Debug.Log("Вы умерли");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger entry by an object carrying an Enemy component deals that enemy's damage
        // once per entry.
        if (GetComp<Enemy>(collision))
        {
            TakeDamage(GetComp<Enemy>(collision).GetDamage());
        }
    }

    private T GetComp<T>(Collider2D collision)
    {
        return collision.gameObject.GetComponent<T>();
    }
}
