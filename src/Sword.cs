/*
 * Circles its holder each physics tick while the game is active, and resolves trigger contacts by
 * damaging a Player or EnemyHealth or, against another sword, spawning an effect, playing a clash
 * sound and raising OnSwordsCollision.
 */
using UnityEngine;
using System;

public class Sword : MonoBehaviour
{

    [SerializeField] private ParticleSystem collisionEffect;
    [SerializeField] private Transform effectPoint;
    [SerializeField] private float rotationSpeed;
    [SerializeField] private float damage;
    /// <summary>
    /// Set by the spawner. FixedUpdate skips rotation while it is null, and collision handling
    /// reads its components.
    /// </summary>
    public GameObject Parent { get; set; }
    public Action<Sword> OnSwordsCollision;

    private void Awake()
    {

    }

    void Rotate()
    {
        transform.LookAt(Parent.transform); // look at gameObject that create this sword
        // The angle is in degrees: rotationSpeed 180 with a 0.02 s fixed step turns 3.6 degrees
        // per tick.
        transform.RotateAround(transform.parent.position, Vector3.forward, rotationSpeed * Time.fixedDeltaTime);
    }
    private void FixedUpdate()
    {
        if (!GameManager.Instance.IsGameActive())
            return;

        if (Parent != null)
        {
            Rotate();

        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Swords held by an enemy ignore colliders under any Enemy.
        if (Parent.GetComponent<Enemy>() && collision.gameObject.GetComponentInParent<Enemy>())
        {
            return;
        }

        // Checks run in order and each one returns, so a contact triggers only its first match.
        if (GetComp<Player>(collision))
        {
            GetComp<Player>(collision).CanGetDamage(damage);
            return;
        }

        if (GetComp<Sword>(collision))
        {
            StartEffect();

            if (Parent.GetComponent<PlayerAudio>() != null)
            {
                Parent.GetComponent<PlayerAudio>().RunCollisionSound();
            }
            OnSwordsCollision?.Invoke(this);
            return;
        }

        if (GetComp<EnemyHealth>(collision))
        {
            GetComp<EnemyHealth>(collision).GetDamage(damage);
            Parent.GetComponent<PlayerAudio>().RunSliceSound();
            return;
        }
    }

    private T GetComp<T>(Collider2D collision)
    {
        return collision.gameObject.GetComponent<T>();
    }
    void StartEffect()
    {
        ParticleSystem effect = Instantiate(collisionEffect, effectPoint.position, Quaternion.identity);
        effect.Play();
    }
}
