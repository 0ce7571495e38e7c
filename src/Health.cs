using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Health with death events and timed invulnerability per damage-type flag.
/// </summary>
public class Health : MonoBehaviour
{
    [SerializeField] private DamageType defaultInvulnerability;
    
    public event Action<Health, Damage> OnDeath;
    
    public event Action<Health, Damage> OnHealthChanged;

    public event Action<Health, DamageType> OnInvulnerabilityAdded;

    public event Action<Health, DamageType> OnInvulnerabilityRemoved;

    private float currentHealth;

    private DamageType invulnerableType;

    private readonly Dictionary<DamageType, float> invulnerableUntil = new Dictionary<DamageType, float>();

    private bool isDead;
    
    public float CurrentHealth
    {
        get { return currentHealth; }
    }

    public bool IsInvulnerable
    {
        get { return !(invulnerableType == DamageType.None); }
    }

    public bool IsDead
    {
        get { return isDead; }
    }

    [SerializeField] private float health = 100f;

    /// <summary>
    /// Restores full health and the default invulnerability; PoolManager calls OnSpawned so reused
    /// objects start fresh.
    /// </summary>
    public void Reset()
    {
        invulnerableType = defaultInvulnerability;
        invulnerableUntil.Clear();
        isDead = false;
        currentHealth = health;
    }

    private void OnSpawned()
    {
        Reset();
    }

    /// <summary>
    /// Damage the current object with a specific amount.
    /// </summary>
    /// <param name="damage">Amount to damage with.</param>
    public void Damage(Damage damage)
    {
        // Damage is dropped if any of its type flags are currently invulnerable, and always once
        // the object is dead.
        if (FlagsHelper.IsSet(invulnerableType, damage.Type) || isDead)
        {
            return;
        }

        currentHealth -= damage.Amount;

        if(currentHealth <= 0f)
        {
            // Clamps to zero, so overkill never leaves negative health.
            currentHealth = 0f;
            isDead = true;

            if (OnDeath != null)
            {
                // isDead is already set, so a handler that deals damage here is ignored.
                OnDeath(this, damage);
            }
        }

        // Also fires on the killing blow, after OnDeath.
        if(OnHealthChanged != null)
        {
            OnHealthChanged(this, damage);
        }
    }

    /// <summary>
    /// Damage the current object for an amount by a sender.
    /// </summary>
    /// <param name="sender">The object causing the damage</param>
    /// <param name="amount">The amount of damage</param>
    /// <param name="type">The type of damage</param>
    public void Damage(GameObject sender, float amount, DamageType type)
    {
        Damage(new Damage(sender, amount, type));
    }

    /// <summary>
    /// Overlapping calls for the same flag keep it until the one that ends last has expired.
    /// </summary>
    public void AddInvulnerability(DamageType type, float duration)
    {
        StartCoroutine(MakeInvulnerableAsync(type, duration));
    }

    private IEnumerator MakeInvulnerableAsync(DamageType type, float time)
    {
        if (OnInvulnerabilityAdded != null)
        {
            OnInvulnerabilityAdded(this, type);
        }

        float until = Time.time + time;
        if (!invulnerableUntil.ContainsKey(type) || invulnerableUntil[type] < until)
        {
            invulnerableUntil[type] = until;
        }

        // The flag is set after the Added event, so handlers still see the earlier state.
        FlagsHelper.Set(ref invulnerableType, type);
        yield return new WaitForSeconds(time);

        // A call that ends later keeps the flag, and removes it itself.
        float last;
        if (invulnerableUntil.TryGetValue(type, out last) && last > until)
        {
            yield break;
        }

        FlagsHelper.Unset(ref invulnerableType, type);

        if (OnInvulnerabilityRemoved != null)
        {
            OnInvulnerabilityRemoved(this, type);
        }
    }

    /// <summary>
    /// Kill this object with a sender.
    /// </summary>
    /// <param name="sender">The object causing the kill.</param>
    public void Kill(GameObject sender)
    {
        // Deals the whole remaining health as every type; this still has no effect if the object
        // is invulnerable to any type, because the flag check matches any shared bit.
        Damage(sender, currentHealth, DamageType.All);
    }
}

/// <summary>
/// Value type: changing Amount or Type on a copy does not touch the caller's copy.
/// </summary>
public struct Damage
{
    private GameObject sender;
    
    private float amount;
    
    private DamageType type;

    public Damage(GameObject sender, float amount, DamageType type)
    {
        this.sender = sender;
        this.amount = amount;
        this.type = type;
    }
    
    public GameObject Sender
    {
        get { return sender; }
    }

    public float Amount
    {
        get { return amount; }
        set { amount = value; }
    }

    public DamageType Type
    {
        get { return type; }
        set { type = value; }
    }
}
