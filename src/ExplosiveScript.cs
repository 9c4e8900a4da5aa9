/*
 * Pooled explosive that spawns a pooled Explosion at its position, passing on subtype, scorie
 * count and owner. It explodes at once, after a blinking countdown, or when it hits a player.
 * m_exploded limits each pool activation to one explosion.
 */
using System.Collections;
using UnityEngine;

public class ExplosiveScript : MonoBehaviour, IPooledObject
{
	[HideInInspector]
	public PlayerControlScript owner;

	public int nbScories;

	protected bool m_exploded;

	private tk2dSprite[] m_sprites;

	private Color[] m_spritesColor;

	private float m_flashDelay;

	public ExplosiveSubType m_subtype;

	private float m_flashDelayNormal = 0.5f;

	private float m_flashDelayImminent = 0.05f;

	private float m_lifeTimeBlink = 3f / 4f;

	private float m_lifeTimeBlinkSpeed = 0.3f;

	public virtual void Awake()
	{
		// Original child sprite colors are stored once here so blinking and pool reuse can restore
		// them.
		m_sprites = transform.GetComponentsInChildren<tk2dSprite>();
		m_spritesColor = new Color[m_sprites.Length];
		for (int i = 0; i < m_sprites.Length; i++)
		{
			m_spritesColor[i] = m_sprites[i].color;
		}
	}

	protected virtual void proceedExplosion(Collider2D a_IgnoredCollider = null)
	{
		if (m_exploded)
		{
			return;
		}
		m_exploded = true;
		Vector3 position = transform.position;
		position.z = -2.4f;
		GameObject explosion = PoolManager.instance.InstantiatePooled("Explosion", position, Quaternion.identity, null);
		ExplosionScript component = explosion.GetComponent<ExplosionScript>();
		component.SetSubtype(m_subtype);
		component.setNbScories(nbScories);
		component.setOrigin(owner);
		component.explode(a_IgnoredCollider);
	}

	public void explodeAndDestroy()
	{
		proceedExplosion();
		PoolManager.instance.DestroyPooled(gameObject);
	}

	public void explodeAndDestroy(float time)
	{
		StartCoroutine(waitAndExplode(time));
	}

	/// <summary>
	/// Explodes now but keeps the object out of the pool for time seconds.
	/// </summary>
	public void explodeThenDestroy(float time, Collider2D a_IgnoredCollider = null)
	{
		proceedExplosion(a_IgnoredCollider);
		PoolManager.instance.DestroyPooled(gameObject, time);
	}

	protected virtual IEnumerator waitAndExplode(float time)
	{
		// The countdown is split in three. For time 4, it waits 1 s, blinks every 0.5 s for 2.1 s,
		// then every 0.05 s for 0.9 s, then explodes.
		yield return new WaitForSeconds(time * (1f - m_lifeTimeBlink));
		m_flashDelay = m_flashDelayNormal;
		StartCoroutine("cr_blinkingWhite");
		yield return new WaitForSeconds(time * (m_lifeTimeBlink * (1f - m_lifeTimeBlinkSpeed)));
		m_flashDelay = m_flashDelayImminent;
		yield return new WaitForSeconds(time * (m_lifeTimeBlink * m_lifeTimeBlinkSpeed));
		StopCoroutine("cr_blinkingWhite");
		// Sprites are cleared before the explosion replaces them.
		setColorToAllSprites(Color.clear);
		explodeAndDestroy();
	}

	public virtual void OnPoolActivate()
	{
		// Resetting the guard lets a reused explosive explode again.
		m_exploded = false;
		resetColorToAllSprites();
	}

	public virtual void OnPoolDeactivate()
	{
	}

	public virtual void SetOwner(PlayerControlScript a_owner)
	{
		owner = a_owner;
	}

	private IEnumerator cr_blinkingWhite()
	{
		// Each cycle flashes white for 0.05 s, then shows the original colors for m_flashDelay,
		// which waitAndExplode shortens near the end.
		while (true)
		{
			setColorToAllSprites(Color.white);
			yield return new WaitForSeconds(0.05f);
			resetColorToAllSprites();
			yield return new WaitForSeconds(m_flashDelay);
		}
	}

	public void setColorToAllSprites(Color col)
	{
		for (int i = 0; i < m_sprites.Length; i++)
		{
			m_sprites[i].color = col;
		}
	}

	public void resetColorToAllSprites()
	{
		for (int i = 0; i < m_sprites.Length; i++)
		{
			m_sprites[i].color = m_spritesColor[i];
		}
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.CompareTag("Player"))
		{
			explodeAndDestroy();
		}
	}
}
