using UnityEngine;
using System.Collections;

/// <summary>
/// A breakable prop built from several sprites under a "Sprites" child. Accepted hits take off
/// weapon damage, flash the sprites white and emit 20 particles. Below half health every sprite
/// swaps to its half-broken name. At zero or below the prop hides, loses its collider, asks
/// PlayerManager to recalculate pathfinding, scatters the pieces under "BrokenBits", blinks them
/// for about 1.5 s, raises OnDestroying and is destroyed.
/// </summary>
public class ShootableBreakableMultiSpritesScript : ShootableScript
{
    public delegate void BreakableMultiEvent();
	public BreakableMultiEvent OnDestroying;
	public int hitPoints = 100;
	ParticleSystem m_particles;
	/// <summary>
	/// Indexed in parallel with m_sprites, so it needs at least as many entries as there are
	/// sprites under "Sprites".
	/// </summary>
	public string[] spriteNameHalfBroken;
	tk2dSprite[] childrenSprites;

	tk2dSprite[] m_sprites;
	Color[] m_spriteDefaultColor;
	int defaultHitPoints;
	bool destructed;

	void Awake()
	{
		m_sprites = transform.FindChild("Sprites").GetComponentsInChildren<tk2dSprite>();
		m_spriteDefaultColor = new Color[m_sprites.Length];
		for (int i = 0; i < m_sprites.Length; i++) 
		{
			// The original colors are kept so that _startFlash can restore them after a flash.
			m_spriteDefaultColor[i] = m_sprites[i].color;
		}
		m_particles = GetComponentInChildren<ParticleSystem>();
	}

	void Start()
    {
        // The starting health is read in Start, after inspector values are applied. The
        // half-broken test below uses integer division, so 101 hit points gives a threshold of 50.
        defaultHitPoints = hitPoints;
		childrenSprites = transform.FindChild("BrokenBits").GetComponentsInChildren<tk2dSprite>();
        transform.FindChild("BrokenBits").gameObject.SetActive(false);
    }

    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
		bool hit = false;
		if (!destructed && IsAffectedBy(aSource))
		{
			hit = true;
			flash(Color.white);
			// Example: with 100 hit points, a 60-damage hit leaves 40, which is below 50, so the
			// sprites swap to half-broken. A second such hit leaves -20, which destroys the prop.
			hitPoints-= aSource.getDamage(transform.position);

			if (m_particles != null)
			{
				m_particles.Emit(20);
			}

			if (hitPoints < (defaultHitPoints/2))
			{
				for (int i = 0; i < m_sprites.Length; i++) 
				{
					m_sprites[i].SetSprite(spriteNameHalfBroken[i]);
				}
			}

			if (hitPoints <= 0)
			{
				destructed = true;
				for (int i = 0; i < m_sprites.Length; i++) 
				{
					m_sprites[i].color = Color.clear;
				}
				gameObject.GetComponent<BoxCollider2D>().enabled = false;

				// The pathfinding is recalculated because the disabled collider no longer blocks
				// the way.
				FindObjectOfType<PlayerManager>().RecalculatePathfinding();

				transform.FindChild("BrokenBits").gameObject.SetActive(true);
				for (int i = 0; i < childrenSprites.Length; i++)
				{
					// The integer Random.Range(-1,1) returns only -1 or 0, so each piece goes left
					// or straight up. The upward impulse is between 100 and 700.
					childrenSprites[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(20f,140f) * Random.Range(-1,1) * 5 
                                                                            + Vector2.up * Random.Range(20f,140f) * 5, ForceMode2D.Impulse);
					childrenSprites[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(140f, 500f));
				}

				StartCoroutine(blinkAndDestroy());
			}
		}

		return hit;
    }

	void switchVisible()
	{
		for (int i = 0; i < childrenSprites.Length; i++)
		{
			// Each call flips every piece between clear and black, and ten calls 0.1 s apart make
			// the blink.
			childrenSprites[i].color = childrenSprites[i].color == Color.clear ? Color.black : Color.clear;
		} 
	}
	
	IEnumerator blinkAndDestroy()
	{
		yield return new WaitForSeconds(0.5f);

		// animao de destruicao
		for (int i = 0; i < 10; i++)
		{
			switchVisible();
			yield return new WaitForSeconds(0.1f);
		}
		
		if (OnDestroying != null)
		{
			OnDestroying();
		}

		Destroy(gameObject);
	}

	protected void flash(Color a_color)
	{
		StartCoroutine(_startFlash(a_color));
	}
	
	IEnumerator _startFlash(Color a_color)
	{
		for (int i = 0; i < m_sprites.Length; i++)
		{
			m_sprites[i].color = a_color;
		}

		yield return new WaitForSeconds(0.05f);
		for (int i = 0; i < m_sprites.Length; i++)
		{
			// If the prop was destroyed during the 0.05 s flash, its sprites stay clear instead of
			// going back to their colors.
			m_sprites[i].color = destructed ? Color.clear : m_spriteDefaultColor[i];
		}
	}

	public override bool IsAffectedBy(WeaponScript a_source)
    {
		// These are exact type matches, so a subclass of these weapons does not damage the prop.
		return a_source.GetType() == typeof (ExplosiveWeaponScript) || 
				a_source.GetType() == typeof(SuperMauriceSniperControl) ||
				a_source.GetType() == typeof(SuperBrutoStomper);
    }
}
