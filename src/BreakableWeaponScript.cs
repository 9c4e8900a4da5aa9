/*
 * Scales damage, shot duration and knockback by how fast this 3D rigidbody moves relative to the
 * body it last struck. OnCollisionEnter stores the struck root's Rigidbody before calling hit, so
 * any later call to the get methods measures speed against that body. A factor of zero gives zero
 * damage, zero duration and no push.
 */
using UnityEngine;

public class BreakableWeaponScript : WeaponScript
{
    private Rigidbody collidedRigidBody;
    private Rigidbody rigidBody;
    private float minVelocity = 5f;
    private float maxVelocity = 15f;

    public override void Awake()
    {
        base.Awake();

        rigidBody = GetComponent<Rigidbody>();
    }

    public override int getDamage(Vector3 aPosition)
    {
        int totalDamage = (int)(damage * getAmpliationFactor());
        return totalDamage;
    }

    public override float getShotDuration(Vector3 aPosition)
    {
        return shotDuration * getAmpliationFactor();
    }

    public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        // Direction runs from the weapon toward the hit point, flattened to the XY plane. The
        // length is the magnitude of impactForce scaled by the factor and the multiplier.
        float totalFactor = Vector3.Magnitude(impactForce * getAmpliationFactor() * WeaponScript.IMPACT_FORCE_MULTIPLIER);
        Vector3 direction = aPosition - transform.position;
        direction.z = 0;
        return direction.normalized * totalFactor;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Private methods
    ///////////////////////////////////////////////////////////////////////////////////////////////
    private float getAmpliationFactor()
    {
        Vector3 enemyVelocity = (collidedRigidBody == null)
            ? Vector3.zero
            : collidedRigidBody.velocity;
        // If this body's speed floors to 0 (below 1), the factor is 0. Otherwise it is relative
        // speed minus minVelocity, clamped to 0..15. Example: own velocity 12 along x and the
        // enemy's 2 the other way give relative speed 14, minus 5 is a factor of 9; a relative
        // speed of 30 clamps to 15.
        float factor = Mathf.FloorToInt(rigidBody.velocity.magnitude) == 0
            ? 0
            : Mathf.Clamp((rigidBody.velocity - enemyVelocity).magnitude - minVelocity, 0, maxVelocity);
        return factor;
    }

    // Objeto enlazado a la collision
    void OnCollisionEnter(Collision collision)
    {
        ShootableScript shootable = collision.gameObject.transform.root.gameObject.GetComponent<ShootableScript>();
        if (shootable)
        {
            // Targets whose SuperBrutoHandler reports level-2 processing are skipped entirely, so
            // collidedRigidBody keeps its previous value.
            if (shootable.GetComponent<SuperBrutoHandler>() != null
                && shootable.GetComponent<SuperBrutoHandler>().isSuperLevel2Processing())
            {
                // Ignorar porque esta desactivado temporalmente
                return;
            }
            // A root without a Rigidbody stores null, which the factor treats as a stationary
            // target.
            collidedRigidBody = collision.gameObject.transform.root.gameObject.GetComponent<Rigidbody>();
            shootable.hit(this, transform.position, collision.contacts[0].point);
        }
    }
}
