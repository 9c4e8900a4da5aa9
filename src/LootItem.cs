/*
 * Loot picked up by touch. Start caches the sound and scene managers and registers this object
 * with the camera scroller. A trigger contact from a Player-tagged object runs processPickup,
 * which checks the player and then calls pickup. pickup starts the player carrying loot and
 * destroys this object. Success plays sound 13 and spawns a short-lived spark; failure plays sound
 * 23.
 */
using UnityEngine;

public class LootItem : MonoBehaviour, IFollowable
{
	public Transform sparkPrefab;

	// state
    protected SoundManager soundManager;
    protected PlayerManager gameManager;

	void Start () 
	{
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
        gameManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();

        // The camera scroller takes this as something to keep in view; isFollowable always answers
        // true.
        Object.FindObjectOfType<CameraScrollingScript>().appendFollowable(this);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		// The tag is checked on the touching collider's own object, not on its parent.
		if(collision.gameObject.transform.CompareTag("Player")) 
		{
			if(!processPickup(collision)) {
				soundManager.play(23);
			}
		}
	}

	private bool processPickup(Collider2D collision) 
	{
		PlayerControlScript playerControlScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
        // Short-circuit order means pickup, which destroys the loot, runs only after the alive and
        // canPickupItem checks pass.
        if (playerControlScript != null && !playerControlScript.isDead() && playerControlScript.canPickupItem && pickup(collision))
		{
			soundManager.play(13);
			
			if(sparkPrefab)
			{
				Transform sparkTransform = (Transform)Instantiate(sparkPrefab, this.transform.position, Quaternion.identity);
				// The spark object is destroyed one second after it spawns.
				Destroy(sparkTransform.gameObject, 1.0f);
			}

			return true;
		}

		return false;
	}

	private bool pickup(Collider2D collision) 
	{
        bool processed = false;
		PlayerControlScript playerControlScript = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		if (playerControlScript)
		{
		    ShootablePlayerScript shootableScript = playerControlScript.GetComponent<ShootablePlayerScript>();
		    // Death is checked again through ShootablePlayerScript, a separate component from the
		    // control script.
		    if (!shootableScript.isDead())
		    {
		        processed = true;
		        LootHolderScript lootHolderScript = playerControlScript.GetComponent<LootHolderScript>();
		        lootHolderScript.startCarryingLoot();
		        // Unity destroys the object at the end of the frame, so processPickup can still
		        // read its position for the spark.
		        Destroy(gameObject);
		    }
		}
		
		return processed;
	}

    public bool isFollowable() 
    {
        return true;
    }
}
