/*
 * A contact weapon that deals a fixed 100 damage with a 0.01 s shot duration, calling hit on the
 * ShootablePlayerScript at the root of any Player-tagged object it collides with.
 */
using UnityEngine;

public class SuperInvincibilityScript : WeaponScript
{
    // Use this for initialization
	void Start () {
        damage = 100;
        shotDuration = 0.01f;
        impactForce = Vector3.left * 10 * 20;
    }

    public override int getDamage(Vector3 aPosition)
	{
		return damage ;
	}

	public override float getShotDuration(Vector3 aPosition)
	{
		return shotDuration ;
	}

	public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        // Keeps the configured magnitude of 200 but points the force from this weapon toward the
        // hit position, flattened to the xy plane.
        float magnitude = Vector3.Magnitude(impactForce);
        Vector3 direction = aPosition - transform.position;
        direction.z = 0;
        return direction.normalized * magnitude;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.transform.CompareTag("Player"))
        {
            ShootablePlayerScript scriptPlayer = collision.gameObject.transform.root.gameObject.GetComponent<ShootablePlayerScript>();
            scriptPlayer.hit(this, transform.position, collision.contacts[0].point);
        }
    }
}
