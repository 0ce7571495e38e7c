/*
 * Abstract enemy base that, once spawned, repeatedly sphere-casts ahead and plays a body check on
 * the character whenever a living Health is in view. A short cooldown coroutine clears
 * canBodyCheck so CheckVision skips casts until it ends. Any collider entering the enemy's trigger
 * is sent Crash damage unless the enemy is dead, and death makes the character fall down.
 */
using UnityEngine;
using System.Collections;

public abstract class Enemy : MonoBehaviour {

	[SerializeField]
    private float hitDamage = 100;

	[SerializeField]
	private float bodyCheckDelay = 1;

	[SerializeField]
    private float visionFrequency = 15;
    [SerializeField]
    private float visionRange = 2.5f;
    [SerializeField]
    private float visionWidth = 1.2f;
	
	[SerializeField]
	private Character character;

	private Health health;

	private Player target;
	private bool canBodyCheck;

	protected Enemy() {
	}

    /// <summary>
    /// Static, so every enemy shares it; the zero check lets the first Awake build it as every
    /// layer except the listed ones.
    /// </summary>
    private static int VisionLayerMask;
    
    public Player Target {
        get { return target; }
    }
    
    public Character Character {
        get { return character; }
    }

    public void SetTarget(Player target) {
        this.target = target;
    }
    
    void Awake() {
        health = GetComponent<Health>();
        health.OnDeath += OnDeath;
        
        if (VisionLayerMask == 0)
        	VisionLayerMask = ~(Layers.Enemies | Layers.Players | Layers.Ball | Layers.Powerups | Layers.Ground | Layers.Managers);
    }

    protected virtual void OnSpawned() {
		canBodyCheck = true;
		StartCoroutine("DoCheckVision");
    }
    
    private void OnDespawned() {
		StopCoroutine("DoCheckVision");
    }
    
    public virtual void OnDeath(Health health, Damage damage) {
        character.FallDown();
    }
    
    void OnTriggerEnter(Collider other) {
        if (health.IsDead)
            return;
        
        Damage damage = new Damage(gameObject, hitDamage, DamageType.Crash);
        // SendMessageUpwards reaches a "Damage" method on the other object or its parents, and
        // DontRequireReceiver avoids an error when none exists.
        other.gameObject.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
    }

    IEnumerator DoCheckVision() {
        for (;;) {
            CheckVision();
            
            float visionDelay = 1 / visionFrequency;
            // With visionFrequency 15 the base delay is about 0.067s, so each wait falls between
            // roughly 0.067 and 0.133s; the random extra staggers enemies' casts.
            yield return new WaitForSeconds(visionDelay + Random.Range(0, visionDelay));
        }
    }
    
    
    void CheckVision() {
        if (!canBodyCheck || health.IsDead)
            return;
        
        RaycastHit[] hits = Physics.SphereCastAll(transform.position, visionWidth, transform.forward, visionRange, VisionLayerMask);
        for (int i = 0; i < hits.Length; ++i) {
            OnVisionEntered(hits[i].collider);
        }
    }

    void OnVisionEntered(Collider other) {
        Health health = other.GetComponent<Health>();
        if (health && !health.IsDead) {
            character.BodyCheck();
            // For bodyCheckDelay 1, CheckVision returns early for one second after this.
            StartCoroutine(DoBodyCheckDelay(bodyCheckDelay));
        }
    }
    
    IEnumerator DoBodyCheckDelay(float time) {
		canBodyCheck = false;
        yield return new WaitForSeconds(time);
        canBodyCheck = true;
    }
    
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Vector3 offset = transform.right * visionWidth;
        
        Vector3 ray = transform.forward * visionRange;
        Debug.DrawRay(transform.position + offset, ray);
        Debug.DrawRay(transform.position - offset, ray);
    }
}
