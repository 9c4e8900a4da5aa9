/*
 * Emits a burst of m_ParticleCount particles each time the pool activates this object;
 * deactivation does nothing.
 */
using UnityEngine;

public class PooledParticles : MonoBehaviour, IPooledObject 
{
    ParticleSystem m_Particles;
    public int m_ParticleCount = 15;

	void Awake () {
        m_Particles = GetComponent<ParticleSystem>();
	}
	
	public virtual void OnPoolActivate()
    {
        m_Particles.Emit(m_ParticleCount);
    }
	
	public virtual void OnPoolDeactivate() 
    {
    }
}
