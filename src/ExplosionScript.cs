/*
 * Plays one explosion: particles, flash, scorie debris, sound, camera shake and vibration. It then
 * hands damage to the child ExplosiveWeaponScript and returns itself to the pool after lifeTime.
 * The setters forward owner, subtype and attenuation to that weapon, so Awake must run before
 * them.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
	public ParticleSystem fireParticle;

	public ParticleSystem smokeParticle;

	public FlashScript flashScript;

	public float defaultShakeIntensity = 0.3f;

	public float shakeDecay = 0.002f;

	public int nbScories = 4;

	public float lifeTime = 2f;

	public int nbSmokeParticles = 10;

	private ScrollingCameraShakingHandler cameraShakerManager;

	private SoundManager soundManager;

	[HideInInspector]
	public PlayerControlScript origin;

	private PlayerManager sceneManager;

	public bool isCounter;

	private Collider2D m_Collider2D;

	private ExplosiveWeaponScript m_weapon;

	public void SetSubtype(ExplosiveSubType a_type)
	{
		m_weapon.m_subtype = a_type;
	}

	public void setOrigin(PlayerControlScript aOrigin)
	{
		origin = aOrigin;
		m_weapon.origin = aOrigin;
	}

	public void setNbScories(int num)
	{
		nbScories = num;
	}

	public void reduceExplosionFactor(float factor)
	{
		m_weapon.setExtraAttenuationFactor(factor);
	}

	private void Awake()
	{
		m_Collider2D = GetComponentInChildren<Collider2D>();
		m_weapon = GetComponentInChildren<ExplosiveWeaponScript>();
		// Looks up scene objects by these exact names, so each must exist when the explosion is
		// created.
		cameraShakerManager = GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
	}

	public void explode(Collider2D a_IgnoredCollider = null)
	{
		if (a_IgnoredCollider != null)
		{
			// Collision with the given collider stays ignored until the pooled object is released,
			// when the callback below restores it.
			Physics2D.IgnoreCollision(a_IgnoredCollider, m_Collider2D);
		}
		if (fireParticle)
		{
			fireParticle.Emit(20);
		}
		if (flashScript)
		{
			flashScript.flash();
		}
		for (int i = 0; i < nbScories; i++)
		{
			GameObject scorie = PoolManager.instance.InstantiatePooled("Scorie", transform.position, Quaternion.identity, null);
			// Debris is spawned without an owner.
			scorie.GetComponentInChildren<ShrinkingContactWeaponScript>().origin = null;
		}
		if (smokeParticle)
		{
			smokeParticle.Emit(nbSmokeParticles);
		}
		soundManager.play(3);
		cameraShakerManager.shake(0.375f, 0.032f, false);
		sceneManager.occurExplosion(this);
		m_weapon.ProcessExplosion();
		PoolManager.instance.DestroyPooled(gameObject, lifeTime, delegate
		{
			if (a_IgnoredCollider != null)
			{
				Physics2D.IgnoreCollision(a_IgnoredCollider, m_Collider2D, false);
			}
		});
		sceneManager.VibrateAll(ConstantDefs.VIB_EXPLOSION_INTENSITY, ConstantDefs.VIB_EXPLOSION_TIME, transform);
	}
}
