/*
 * Plays a child particle system when an explosive or particle weapon hits the object, and destroys
 * nothing. Awake caches the particle system once, so it must exist before the first hit arrives.
 */
using UnityEngine;

public class ShootablePaperScript : ShootableScript
{
    private ParticleSystem m_particles;

    private void Awake()
    {
        m_particles = GetComponentInChildren<ParticleSystem>();
    }

    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool result = false;

        if (IsAffectedBy(aSource))
        {
            result = true;
            m_particles.Play();
        }

        return result;
    }

    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return a_source.GetType() == typeof(ExplosiveWeaponScript) || a_source.GetType() == typeof(ParticuleWeaponScript);
    }
}
