using UnityEngine;

/// <summary>
/// A pooled crate that breaks on its first accepted hit. The hit spawns a particle burst and a
/// broken-crate sprite, asks ItemGenerator for an item at the "SpawnPoint" offset, plays a sound
/// and, for a main-player hit outside demo mode, counts toward the crates-destroyed total. Half a
/// second later destroyCrateAndNotifies removes the crate, tells CrateGenerator and raises
/// onDestroyCrate. OnPoolActivate makes the crate breakable again when it is reused.
/// </summary>
public class ShootableCrateScript : ShootableScript,IPooledObject
{
	public delegate void CrateEvent(ShootableCrateScript a_crate);
	public bool destructible;
	private bool destructed;
	private ItemGenerator itemGenerator;
	private CrateGenerator crateGenerator;
	private SoundManager soundManager;

	public string itemToGenerate;

	public CrateEvent onDestroyCrate;
	
	void Start()
	{
		itemGenerator = GameObject.Find("GameZoneManager").GetComponent<ItemGenerator>();
		crateGenerator= GameObject.Find("GameZoneManager").GetComponent<CrateGenerator>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
		bool hit = false;
		if (!destructed && IsAffectedBy(aSource))
		{
			hit = true;
			// A crate that is not destructible stays visible and solid, but destructed still
			// blocks later hits, and the crate is removed 0.5 s later all the same.
			if (destructible)
			{
				tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite>();
				Color color = mySprite.color;
				color.a = 0;
				mySprite.color = color;
				
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			destructed = true;

			// The local offsets of "ParticlePoint" and "SpawnPoint" are added to the world
			// position directly, so the crate's rotation and scale are not applied to them.
			Transform particlePoint = transform.FindChild("ParticlePoint");
			Transform foo = PoolManager.instance.InstantiatePooled("CrateParticle", transform.position + particlePoint.localPosition, 
                                                                    Quaternion.identity, null).transform;
			// For a positive impact direction the x angle becomes x + 540 - 2x = 540 - x, which
			// mirrors the burst. For example, 30 degrees becomes 510, which is 150 degrees.
			foo.eulerAngles = particlePoint.localEulerAngles + (getImpactDirection(aSourcePosition) <= 0 ? 
						Vector3.zero : new Vector3(540 - 2 * particlePoint.localEulerAngles.x, 0, 0) );
			foo.GetComponent<ParticleSystem>().Emit(20);
            PoolManager.instance.DestroyPooled(foo.gameObject, 1.6f);

			GameObject boom = PoolManager.instance.InstantiatePooled("BrokenCrate", transform.position + 
                        (Random.Range(0,100) > 80 ? 0.2f : -0.1f) * Vector3.back, Quaternion.identity, null);

			// The integer Random.Range(0,3) picks one of crate_broken_0, crate_broken_1 or
			// crate_broken_2.
			boom.GetComponent<tk2dSprite>().SetSprite("crate_broken_" + Random.Range(0, 3));
			
			// An empty itemToGenerate is passed as null, the same as when none is set.
			itemGenerator.generateItem(aSource.origin, transform.position + transform.FindChild("SpawnPoint").localPosition, itemToGenerate != null && itemToGenerate != string.Empty ? itemToGenerate : null);
			// Values 51 to 99 choose sound 6, which is 49 times in 100; otherwise sound 7 plays.
			soundManager.play(Random.Range(0,100) > 50 ? 6 : 7);
			Invoke("destroyCrateAndNotifies", 0.5f);

			if (!PermanentGameProperties.instance.m_demo && aSource.origin != null && aSource.origin.IsMainPlayer())
			{
				ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALCRATESDESTROYED, 1);
			}
		}
		
		return hit;
    }

	public void destroyCrateAndNotifies()
	{
		// The crate is returned to the pool when the pool owns it; otherwise it is destroyed.
		if (!PoolManager.instance.DestroyPooled(gameObject))
       	{
            Destroy(gameObject);
       	}

		if (crateGenerator != null)
		{
			crateGenerator.removeCrate();
		}
		
		if (onDestroyCrate != null)
		{
			onDestroyCrate(this);
		}
	}

	public void OnPoolActivate()
	{
		// Every crate can break again on reuse; only destructible crates get their alpha and
		// collider back.
		destructed = false;
		if (destructible)
		{
			tk2dSprite mySprite = gameObject.GetComponent<tk2dSprite>();
			Color color = mySprite.color;
			color.a = 1;
			mySprite.color = color;
			gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	public void OnPoolDeactivate()
	{
	}
}
