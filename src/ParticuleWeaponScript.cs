/*
 * Base for area weapons whose damage and knockback are scaled by a distance attenuation that
 * subclasses override. Here that attenuation is 1, so damage is unscaled. Knockback points from
 * the weapon toward the hit position in the XY plane.
 */
using UnityEngine;

public class ParticuleWeaponScript : WeaponScript
{
    public float maxDistance;
    public float minAttenuationFactor;
    public bool superShot = false;

    public override int getDamage(Vector3 aPosition)
    {
        // The cast truncates toward zero, so damage 10 at attenuation 0.68 gives 6.
        return (int)(damage * getDistanceAttenuation(aPosition));
    }

    public override float getShotDuration(Vector3 aPosition)
    {
        return shotDuration;
    }

    public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        float totalFactor = Vector3.Magnitude(impactForce * getDistanceAttenuation(aPosition) * IMPACT_FORCE_MULTIPLIER);
        Vector3 direction = aPosition - transform.position;
        direction.z = 0;
        return direction.normalized * totalFactor;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // HIERARCHIE PRIVATE METHODS
    ///////////////////////////////////////////////////////////////////////////////////////////////
    protected virtual float getDistanceAttenuation(Vector3 aPosition)
    {
        return 1;
    }
}
