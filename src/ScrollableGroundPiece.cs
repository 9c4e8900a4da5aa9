/*
 * Acts as a scrolling ground segment that is also a weapon. Non-player rigidbodies that land on it
 * are reparented under it so they scroll with it, and their old parents are kept in a map. Players
 * who touch it lose super power and invincibility and take a hit from this piece.
 * processScrollShift is the matching teardown: it hands every attached object back to its old
 * parent, then removes all of them except objects tagged "Player".
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollableGroundPiece : WeaponScript
{
	List<GameObject> attachedObjects;
	/// <summary>
	/// Keyed by the same objects as attachedObjects; each key is removed when its object is
	/// released in processScrollShift.
	/// </summary>
	Dictionary<GameObject, Transform> attachedObjectsParent;

	// Use this for initialization
	void Start () 
	{
		attachedObjects = new List<GameObject>();	
		attachedObjectsParent = new Dictionary<GameObject, Transform>();
	}

	void OnCollisionEnter2D(Collision2D collider)
  	{
		// A contact with any child collider counts, because the lookup walks up to the nearest
		// PlayerControlScript in the parents.
		PlayerControlScript player = collider.transform.GetComponentInParent<PlayerControlScript>();
		if (player == null)
		{
		  	Rigidbody2D body = collider.transform.GetComponentInParent<Rigidbody2D>();
			if (body != null)
			{
				// Checking the list before the add matters: Dictionary.Add throws on a duplicate
				// key, so a second collision from the same body must be skipped.
				if (attachedObjects.IndexOf(body.gameObject) == -1)
				{
					attachedObjectsParent.Add(body.gameObject, body.gameObject.transform.parent);
					attachedObjects.Add(body.gameObject);
					// From here on the object moves with the ground piece until processScrollShift
					// restores its parent.
					body.gameObject.transform.parent = transform;
				}
			}
		}
		else
		{
			soundManager.stop(2);
			if (playerManager != null)
			{
			  	// The super is ended before the hit so that the forced hit below is not absorbed
			  	// by it.
			  	if (player.GetComponent<SuperHandler>().isSuperOn())
                {
                    player.GetComponent<SuperHandler>().stopSuperPower();
                }
				player.GetComponent<ShootablePlayerScript>().removeInviciblity();
				// The piece passes itself as the weapon, so the damage is 100 from getDamage and
				// the knockback is straight up with strength 400.
				player.GetComponent<ShootablePlayerScript>().hit(this, transform.position, transform.position, true, true);
			}
		}
  	}

	public void processScrollShift()
	{
		// Each pass removes the current entry and steps i back, so i stays at 0 and the list
		// drains from the front until it is empty.
		for (int i = 0; i < attachedObjects.Count; i++)
		{
			GameObject go = attachedObjects[i];
			attachedObjects.Remove(go);
			i--;

			if (go != null)
			{
				go.transform.parent = attachedObjectsParent[go];
				attachedObjectsParent.Remove(go);

				// An object tagged "Player" only gets its parent back and is not destroyed.
				if (!go.CompareTag("Player"))
				{
					if (go.CompareTag("Crate"))
					{
						go.GetComponent<ShootableCrateScript>().destroyCrateAndNotifies();
					}
					else
					{
						// It is returned to the pool when PoolManager owns it; otherwise it is
						// destroyed outright.
						if (!PoolManager.instance.DestroyPooled(go))
               			{
		                   	 Destroy(go);
               			}
					}
				}
			}
		}
	}

	public override int getDamage(Vector3 aPosition)
    {
        return 100;
    }
	
	public override float getShotDuration(Vector3 aPosition)
    {
        return 0.1f;
    }

	public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
		return Vector3.up * 400;
    }
}
