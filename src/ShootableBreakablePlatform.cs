using UnityEngine;
using System.Collections;

/// <summary>
/// A breakable platform whose destruction turns it from a moving platform into a falling body. It
/// detaches and releases whatever stands on it, frees its rigidbody, throws it upward with a spin,
/// and then runs the base blink-and-destroy sequence. All weapons damage it except the stomper and
/// melee.
/// </summary>
public class ShootableBreakablePlatform : ShootableBreakableScript {

	MovablePlatform m_Platform;

	public override void Awake()
	{
		base.Awake();
		m_Platform = GetComponentInParent<MovablePlatform>();
	}
	
	protected override IEnumerator blinkAndDestroy()
	{
		SoundManager.instance.play(3);
		Destroy(GetComponentInParent<MovingPlatform>());
		m_Platform.RemoveAllOnTops();
		m_Platform.m_Kinematic = true;
		m_Platform.transform.parent = null;
		// Destroy takes effect at the end of the frame, so m_Platform can still be used on the
		// lines below.
		Destroy(m_Platform);
		Rigidbody2D body = m_Platform.GetComponent<Rigidbody2D>();
		body.isKinematic = false;
		body.constraints = RigidbodyConstraints2D.None;
		// Each yield of 0 waits one frame, so the body is dynamic before its velocity is set, and
		// gravity is switched on a frame after the launch.
		yield return 0;
		// The launch speed is between 200 and 800 straight up.
		body.velocity = Vector2.up * Random.Range(20f,80f) * 10 ;
		body.angularVelocity = Random.Range(140f, 500f);
		yield return 0;
		
		body.gravityScale = 1;
		yield return base.blinkAndDestroy();
	}

	public override bool IsAffectedBy(WeaponScript a_source)
	{
		return a_source.GetType() != typeof (SuperBrutoStomper) &&
				!(a_source.GetType() == typeof(MeleeWeaponScript));
	}
}
