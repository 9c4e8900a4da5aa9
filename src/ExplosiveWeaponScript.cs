/*
 * Explosion that hits each ShootableScript at most once per blast. ProcessExplosion clears the
 * target list, arms the trigger and plays the animation; while armed, every trigger enter or stay
 * hits new targets. stopExplosion disarms, rewinds and resets the extra attenuation. Damage falls
 * off linearly with distance and is divided by an extra factor set from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosiveWeaponScript : ParticuleWeaponScript
{
    private Animation m_anim;
    public ExplosiveSubType m_subtype;

	private List<ShootableScript> m_targets = new List<ShootableScript>();
    private bool m_active;
    private float extraAttenuationFactor = 1.0f;

    public override void Awake()
    {
        base.Awake();
        m_anim = GetComponentInChildren<Animation>();
    }

    // Run into another object
    private void OnTriggerEnter2D(Collider2D collision)
    {
        processCollision(collision);
    }

    // Stay over another object
    private void OnTriggerStay2D(Collider2D collision)
    {
        processCollision(collision);
    }

    private void processCollision(Collider2D collision)
    {        
        if (m_active)
        {
            ShootableScript shootable = collision.gameObject.GetComponentInParent<ShootableScript>();
            // Stay events repeat every physics step, so the list keeps a target from being hit
            // again until the next ProcessExplosion.
            if (shootable && !m_targets.Contains(shootable))
            {
                // Process collision
                Vector3 targetDirection = shootable.transform.position - transform.position;
                targetDirection = targetDirection.normalized;
                m_targets.Add(shootable);
                shootable.hit(this, transform.position, collision.bounds.center);
            }
        }
    }

    public void setExtraAttenuationFactor(float factor)
    {
        extraAttenuationFactor = factor;
    }

    public void stopExplosion()
    {
        m_active = false;        
        m_anim.Stop();
        m_anim.Rewind();
        // Reset so the next blast starts undivided unless a new factor is set.
        extraAttenuationFactor = 1.0f;
    }

    public void ProcessExplosion()
    {
        // Clear targets after we process one animation
        m_targets.Clear();

        // Then play
        m_active = true;
        m_anim.Play();
    }

    protected override float getDistanceAttenuation(Vector3 aPosition)
    {
        // Linear falloff from 1 at the centre to minAttenuationFactor at maxDistance or beyond,
        // then divided by extraAttenuationFactor. Example: min 0.2, maxDistance 10 and distance 4
        // give 0.2 + 0.8*6/10 = 0.68; with an extra factor of 2 it becomes 0.34.
        return (minAttenuationFactor + (1 - minAttenuationFactor) * Mathf.Clamp(maxDistance - Vector3.Distance(transform.position, aPosition), 0, maxDistance) / maxDistance) / extraAttenuationFactor;
    }
}
