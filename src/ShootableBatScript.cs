/*
 * A bat target that breaks on its first accepted hit. It then goes invisible, loses its collider,
 * plays particles, drops a pooled "DeadBat" and returns to the pool after 1.4 s. Reset makes it
 * hittable again.
 */
using UnityEngine;

public class ShootableBatScript : ShootableScript
{
    bool destructed;
    ParticleSystem m_particles;
    tk2dSprite m_sprite;
    ItemGenerator itemGenerator;

    void Awake()
    {
        m_particles = GetComponentInChildren<ParticleSystem>();
        m_sprite = GetComponent<tk2dSprite>();
    }

    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool hit = false;
        if (!destructed && IsAffectedBy(aSource))
        {
            hit = true;
            Destruct();
			
			// Random.Range(0,100) returns 0 to 99, so values 26 to 99 pass, which gives an item 74
			// times in 100 when crates are enabled.
			if (Random.Range(0, 100) > 25)
			{
				if (PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_HASCRATES))
				{
					// The item is credited to the weapon's origin, and passing null lets
					// ItemGenerator choose which item it is.
					FindObjectOfType<ItemGenerator>().generateItem(aSource.origin, transform.position, null);
				}
			}
        }

        return hit;
    }

    public void Destruct()
    {
        // The sprite and collider are switched off first, and the object is released only later,
        // so the particles have 1.4 s to play.
        m_sprite.color = Color.clear;
        gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
        destructed = true;
        m_particles.Play();
        // Moving the spawn point 0.2 along Vector3.back puts the dead sprite slightly toward the
        // camera.
        PoolManager.instance.InstantiatePooled("DeadBat", transform.position + 0.2f * Vector3.back,
                                                        Quaternion.identity, null);
        PoolManager.instance.DestroyPooled(gameObject, 1.4f);
    }

    public void Reset()
    {
        m_sprite.color = Color.black;
        gameObject.GetComponentInChildren<BoxCollider2D>().enabled = true;
        destructed = false;
    }
}
