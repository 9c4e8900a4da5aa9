using UnityEngine;

/// <summary>
/// Zombie that dies on its first valid hit: it bursts and goes back to the pool.
/// </summary>
public class ShootableZombieScript : ShootableScript, IPooledObject
{
	bool destructed;

	public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
	{
		bool hit = false;
		if (!destructed && IsAffectedBy(aSource))
		{
			hit = true;
			destructed = true;
			SoundManager.instance.play(ConstantDefs.SOUND_ZOMBIE);
			PoolManager.instance.InstantiatePooled(ConstantDefs.EXPLOSION_ZOMBIE, transform.position + 0.2f * Vector3.back, Quaternion.identity, null);

			if (!PermanentGameProperties.instance.m_demo && aSource.origin != null && aSource.origin.IsMainPlayer())
			{
				ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALZOMBIESKILLED, 1);
			}

			// Pod zombies are instantiated, not pooled, so they are destroyed instead.
			if (!PoolManager.instance.DestroyPooled(gameObject))
			{
				Destroy(gameObject);
			}
		}

		return hit;
	}

	public void OnPoolActivate()
	{
		destructed = false;
	}

	public void OnPoolDeactivate()
	{
	}
}
