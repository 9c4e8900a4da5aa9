/*
 * Launches a pooled projectile from the player's position and plays the throw sound. It links the
 * projectile to its thrower, stops it colliding with the thrower and pushes it with an impulse. It
 * then detaches the held item, refreshes the view and raises onLaunch if anyone subscribed.
 */
using UnityEngine;

public class BoomarangLauncherScript : DynamiteLauncherScript {

	public BoomarangLauncherScript() {
	}

	protected override void launch(Vector3 a_launchForce, float a_torqueForce)
	{
		soundManager.play((int)_SOUNDS_LIST.ITEM_DYNAMITE_THROW);
		GameObject dynamiteObject = PoolManager.instance.InstantiatePooled(dynamitePrefab, playerScript.transform.position, Quaternion.identity, null);
		WeaponScript dynamiteScript = dynamiteObject.GetComponent<WeaponScript>();
		dynamiteScript.origin = playerScript;
		Collider2D dynamiteCollider = dynamiteObject.GetComponentInChildren<BoxCollider2D>();

		// The projectile spawns inside the player, so ignoring this pair of box colliders keeps it
		// from hitting its thrower at once.
		Physics2D.IgnoreCollision(dynamiteCollider, playerScript.GetComponentInChildren<BoxCollider2D>());
		Rigidbody2D dynamiteRigidBody = dynamiteObject.GetComponentInChildren<Rigidbody2D>();
		dynamiteRigidBody.AddRelativeForce(a_launchForce, ForceMode2D.Impulse);
		playerScript.detachItem();
		UpdateView();
		if (onLaunch != null) {
			onLaunch();
		}
	}
}
