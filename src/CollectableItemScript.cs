/*
 * Base for pickups that bob in place, start blinking after timeBeforeBlinking seconds and return
 * to the pool after timeBeforeDestroy seconds. Subclasses decide in pickup whether a touching
 * player takes the item. On success, m_processed blocks further handling, a sound plays and a
 * spark effect is spawned. When a living player touches the item but the pickup is refused, the
 * item shakes and plays a loss sound. OnPoolActivate must run on each reuse to reset alpha, flags,
 * the anchor position and the timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CollectableItemScript: MonoBehaviour, IPooledObject
{

    public float speedFactor = 10;
	public float movementAmplitude = 0.2f;
	public float timeBeforeBlinking = 4;
	public float timeBeforeDestroy = 6;
	public int count = 2;
    public Transform sparkPrefab;
	
    /// <summary>
    /// initPosition is the bobbing anchor, captured when the item is activated from the pool;
    /// tmpVector is per-frame scratch space.
    /// </summary>
    Vector3 initPosition, tmpVector;
    float startTime;
    private tk2dSprite sprite;
    private bool blinking;
    protected SoundManager soundManager;
    protected PlayerManager gameManager;
	
	float shake_intensity;
	const float SHAKE_SPEED = 0.2f;
	int shake_direction = 1;
	
	public bool m_stationary = true;

	public abstract bool pickup(Collider2D collision);

	#region Pooling methods
	/// <summary>
	/// Set once a pickup succeeds and cleared only by OnPoolActivate; while set, every trigger
	/// callback does nothing.
	/// </summary>
	public bool m_processed;
	
	/* Description:
	 * Starts the blinking of the sprite plus destroy pooled after the given time
	 */
	public virtual void OnPoolActivate() {
		// Stopping coroutines first ends any blink or destroy timer left over from the item's
		// previous use.
		StopAllCoroutines();
		var color = sprite.color;
		color.a = 1f;
		sprite.color = color;
		m_processed = false;
		blinking = false;
		m_stationary = true;
		
		initPosition = this.transform.position;
        startTime = Time.time;
		shake_intensity = 0;

		StopCoroutine("cr_Destroy");
		StartCoroutine("cr_Destroy");
	}
	
	/* Description:
	 * Stops all coroutines
	 */
	public virtual void OnPoolDeactivate() {
		StopAllCoroutines();
		var color = sprite.color;
		color.a = 0f;
		sprite.color = color;
	}
	
	IEnumerator cr_Destroy() {
		WaitForEndOfFrame wait = new WaitForEndOfFrame();
		var startTime = Time.time;
		while(Time.time - startTime < timeBeforeDestroy) {
			yield return wait;
		}
		PoolManager.instance.DestroyPooled(this.gameObject);
	}
	#endregion

    // Update is called once per frame
    private void Update() {
        // Blinking starts only once per activation. With the defaults of 4 s and 6 s, the item
        // blinks for about 2 s before cr_Destroy returns it to the pool.
        if (!blinking && Time.time - startTime > timeBeforeBlinking) {
            blinking = true;
            StartCoroutine("blink");
        }

		if (m_stationary) {
	        tmpVector = initPosition;
	        // The offset is (sin((startTime + now) × speedFactor) − 0.5) × movementAmplitude, so
	        // it ranges from −1.5 to +0.5 times the amplitude; the default 0.2 gives −0.3 to +0.1.
	        tmpVector.y += (Mathf.Sin((startTime + Time.time)*speedFactor) - 0.5f) * movementAmplitude;
			// A shake moves x by intensity × 0.2, switching sides each frame. Starting from 1.0
			// and losing 0.1 per frame, it lasts about ten frames.
			if (shake_intensity > 0) {
				tmpVector.x += shake_intensity * SHAKE_SPEED * shake_direction;
				shake_intensity -= 0.1f;
				shake_direction = -shake_direction;
			}
	        this.transform.position = tmpVector;
		}
    }
	
	#region MonoBehaviour callback
    void Awake() {
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        gameManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
        sprite = GetComponent<tk2dSprite>();
    }

    // process blinking
    IEnumerator blink() {
        while (true) {
            Color col = sprite.color;
            col.a = 0;
            sprite.color = col;
            yield return new WaitForSeconds(0.1f);
            col.a = 1;
            sprite.color = col;
            yield return new WaitForSeconds(0.1f);
        }
    }
	
	/* Description:
	 * Gets the collider of the elem, and tries to retrieve the playerScript.
	 * Condition -> playerscript.
	 * 	Optional -> a spark is instantiated and player gets a particular item like app or shield for the combined amount
	 */
	void OnTriggerEnter2D(Collider2D collision) {
		PlayerControlScript playerScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		if (!m_processed && playerScript != null) {
			// Only a living player whose pickup is refused causes the shake. Dead players are
			// ignored entirely.
			if (playerScript.isDead() == false && !processPickup(collision)) {
				shake_intensity = 1.0f;
				soundManager.play((int)_SOUNDS_LIST.LOSE_ITEM);
			}
		}
	}

	/// <summary>
	/// Retrying on every stay step lets a player who is already overlapping take the item once
	/// canPickupItem or the subclass condition becomes true.
	/// </summary>
	void OnTriggerStay2D(Collider2D collision) {
		Pickup(collision);
	}

	public void Pickup(Collider2D collision) {
		if (!m_processed) {
			processPickup(collision);
		}
	}

	private bool processPickup(Collider2D collision) {
		PlayerControlScript playerScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		// Dead, dying or unable-to-pick-up players never reach the subclass pickup.
		if (playerScript != null && playerScript.isDead() == false && playerScript.isDying() == false && playerScript.canPickupItem) {
			// pickup is implemented in the subclasses
			if (pickup(collision)) {
				m_processed = true;
				soundManager.play((int)_SOUNDS_LIST.ITEM_PICKUP);
				if (sparkPrefab) {
					// sparkPrefab only decides whether an effect appears; the pool object named
					// "Sparks" is what gets spawned, and it is returned to the pool after 1 s.
					var vfxsObject = PoolManager.instance.InstantiatePooled("Sparks", this.transform.position, Quaternion.identity, null);
					PoolManager.instance.DestroyPooled(vfxsObject.gameObject, 1f);
				}
				return true;
			}
		}
		return false;
	}
	#endregion
}
