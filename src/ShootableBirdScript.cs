using UnityEngine;

/// <summary>
/// A bird target that breaks on its first accepted hit. It then hides, spawns the pooled corpse
/// named by m_DeadBird and returns to the pool after 1.4 s. When a BirdsManager exists, it is asked
/// to generate a bird for each kill.
/// </summary>
public class ShootableBirdScript : ShootableScript
{
    bool destructed;
    BirdsManager birdsManager;
    ParticleSystem m_particles;
    tk2dSprite m_sprite;

    public string m_DeadBird = "DeadBird";

    void Awake()
    {
        m_particles = GetComponentInChildren<ParticleSystem>();
        m_sprite = GetComponent<tk2dSprite>();

        // birdsManager is looked up once in Awake, so a manager created later is never used.
        birdsManager = FindObjectOfType<BirdsManager>();
    }

    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool hit = false;
        if (!destructed && IsAffectedBy(aSource))
        {
            hit = true;
            Destruct();

			if (birdsManager != null)
            {
                birdsManager.generateBird(true);
            }
        }

        return hit;
    }

    public void Destruct()
    {
        m_sprite.color = Color.clear;
        gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
        // Setting destructed makes further hits return false until Reset clears it.
        destructed = true;
        m_particles.Play();
        PoolManager.instance.InstantiatePooled(m_DeadBird, transform.position + 0.2f * Vector3.back,
                                                        Quaternion.identity, null);
        PoolManager.instance.DestroyPooled(gameObject, 1.4f);
    }

    public void Reset()
    {
        // Reset sets the color to black, not to a stored original color.
        m_sprite.color = Color.black;
        gameObject.GetComponentInChildren<BoxCollider2D>().enabled = true;
        destructed = false;
    }
}
