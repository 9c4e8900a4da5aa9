/*
 * Contact weapon whose damage, duration and knockback shrink with the sprite's x scale. They are
 * full at the scale recorded in Awake and fall to zero at minScale.
 */
using UnityEngine;

public class ShrinkingContactWeaponScript : ContactWeaponScript
{
    public float minScale;
    private float defaultScale;
    private tk2dSprite sprite;

    public override void Awake()
    {
        base.Awake();
        sprite = gameObject.transform.root.GetComponentInChildren<tk2dSprite>();
        defaultScale = sprite.scale.x;
    }

    public override int getDamage(Vector3 aPosition)
    {
        return (int)(damage * getReductionFactor());
    }

    public override float getShotDuration(Vector3 aPosition)
    {
        return shotDuration * getReductionFactor();
    }

    public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        float totalFactor = Vector3.Magnitude(impactForce * getReductionFactor() * IMPACT_FORCE_MULTIPLIER);
        Vector3 direction = aPosition - transform.position;
        direction.z = 0;
        return direction.normalized * totalFactor;
    }

    private float getReductionFactor()
    {
        // Example: default 1, min 0.5 and current 0.75 give (0.75-0.5)/0.5 = 0.5. Scales above the
        // default clamp to 1, and scales below the minimum clamp to 0.
        float factor = (Mathf.Clamp(sprite.scale.x, minScale, defaultScale) - minScale) / (defaultScale - minScale);
        return factor;
    }
}
