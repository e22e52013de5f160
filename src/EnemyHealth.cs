/*
 * Tracks an enemy's hit points, filled to maximum in Start. Each hit lowers them and refreshes the
 * optional bar and spawns the hit effect. A hit that would bring them to zero or below destroys
 * the enemy instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : CharacterHealth
{
    protected float CurrentHP { get; set; }
    [SerializeField] protected float maxCurrentHp;
    [SerializeField] protected Image healthbar;
    [SerializeField] protected ParticleSystem effect;




    private void Start()
    {
        CurrentHP = maxCurrentHp;
    }
    public virtual void GetDamage(float damage)
    {
        // A hit equal to the remaining HP counts as lethal: with 10 HP, damage 10 takes the else
        // branch and destroys the object rather than leaving 0.
        if (CurrentHP > 0 && CurrentHP > damage)
        {
            CurrentHP -= damage;
            UpdateHealthBar();
            Instantiate(effect, transform.position, Quaternion.identity);
            Debug.Log("Damage:" + damage.ToString() + ";Current health: " + CurrentHP.ToString());
        }
        else
        {
            // Zeroes the bar where there is one, like UpdateHealthBar.
            if (healthbar != null)
                healthbar.fillAmount = 0f;

            Destroy(gameObject);
        }
    }
    protected void UpdateHealthBar()
    {
        if (healthbar != null)
            healthbar.fillAmount = CurrentHP / maxCurrentHp;
    }
}
