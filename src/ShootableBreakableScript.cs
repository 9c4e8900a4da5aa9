using UnityEngine;
using System.Collections;

/// <summary>
/// A single-sprite breakable object. Accepted hits take off weapon damage, flash the sprite white
/// and emit 20 particles. Below half health it can swap to a half-broken sprite. At zero or below
/// it hides, disables its collider, asks PlayerManager to recalculate pathfinding, and, if it has a
/// "BrokenBits" child, scatters and blinks those pieces before raising OnDestroying and destroying
/// itself. blinkAndDestroy and Awake are virtual so subclasses can extend the destruction.
/// </summary>
public class ShootableBreakableScript : ShootableScript
{
	public delegate void BreakableEvent();
	public BreakableEvent OnDestroying;
	public int hitPoints = 100;
	ParticleSystem m_particles;
	public string spriteNameHalfBroken;
	tk2dBaseSprite[] childrenSprites;

	tk2dBaseSprite m_sprite;
	Color m_spriteDefaultColor;
	int defaultHitPoints;
	bool destructed;

    public virtual void Awake()
	{
		m_sprite = GetComponent<tk2dBaseSprite>();
		// The starting color is stored so that a flash can restore it.
		m_spriteDefaultColor = m_sprite.color;
		m_particles = GetComponentInChildren<ParticleSystem>();
	}

	void Start()
    {
        defaultHitPoints = hitPoints;
		// "BrokenBits" is optional. When it is missing, childrenSprites stays null, and both the
		// scatter and switchVisible skip their work.
		if (transform.FindChild("BrokenBits") != null)
		{
			childrenSprites = transform.FindChild("BrokenBits").GetComponentsInChildren<tk2dBaseSprite>();
			transform.FindChild("BrokenBits").gameObject.SetActive(false);
		}
    }

    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
		bool hit = false;
		if (!destructed && IsAffectedBy(aSource))
		{
			hit = true;
			flash(Color.white);
			hitPoints-= aSource.getDamage(transform.position);

			if (m_particles != null)
			{
				m_particles.Emit(20);
			}

			// The half-broken swap happens only when a sprite name is set; a null or empty name
			// keeps the current sprite.
			if (hitPoints < (defaultHitPoints/2) && spriteNameHalfBroken != null && spriteNameHalfBroken != string.Empty)
			{
				m_sprite.SetSprite(spriteNameHalfBroken);
			}

			if (hitPoints <= 0)
			{
				destructed = true;
				m_sprite.color = Color.clear;
				gameObject.GetComponent<BoxCollider2D>().enabled = false;

				// The pathfinding is recalculated because the disabled collider no longer blocks
				// paths.
				FindObjectOfType<PlayerManager>().RecalculatePathfinding();

				if (childrenSprites != null)
				{
					transform.FindChild("BrokenBits").gameObject.SetActive(true);
					for (int i = 0; i < childrenSprites.Length; i++)
					{
						// The integer Random.Range(-1,1) yields -1 or 0, so the horizontal push is
						// leftward or none, and the upward impulse is 100 to 700.
						childrenSprites[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right * Random.Range(20f,140f) * Random.Range(-1,1) * 5
						 														+ Vector2.up * Random.Range(20f,140f) * 5, ForceMode2D.Impulse);
						childrenSprites[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(140f, 500f));
					}
				}
				StartCoroutine(blinkAndDestroy());
			}
		}

		return hit;
    }

	void switchVisible()
	{
		if (childrenSprites != null)
		{
			for (int i = 0; i < childrenSprites.Length; i++)
			{
				childrenSprites[i].color = childrenSprites[i].color == Color.clear ? Color.black : Color.clear;
			} 
		}
	}
	
	protected virtual IEnumerator blinkAndDestroy()
	{
		// The total time is 0.5 s plus ten toggles of 0.1 s, about 1.5 s, before OnDestroying
		// fires and the object is destroyed.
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
		m_sprite.color = a_color;
		yield return new WaitForSeconds(0.05f);
		// If the object was destroyed during the flash, the sprite stays clear.
		m_sprite.color = destructed ? Color.clear : m_spriteDefaultColor;
	}

	public override bool IsAffectedBy(WeaponScript a_source)
    {
		// These are exact type checks, so derived weapon types are not accepted.
		return a_source.GetType() == typeof (ExplosiveWeaponScript) || 
				a_source.GetType() == typeof(SuperMauriceSniperControl) ||
                a_source.GetType() == typeof(SuperBrutoStomper);
    }
}
