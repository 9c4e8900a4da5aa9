/*
 * Flame particle weapon with fixed damage and duration. Each particle collision with an object
 * under a ShootableScript calls hit once per collision event, at that event's intersection point,
 * so several particles striking together produce several hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlameWeaponScript : WeaponScript
{
    public ParticleSystem part;
    public List<ParticleCollisionEvent> collisionEvents;

    public override void Awake()
    {
        base.Awake();
        part = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    public override int getDamage(Vector3 aPosition)
    {
        return damage;
    }

    public override float getShotDuration(Vector3 aPosition)
    {
        return shotDuration;
    }

    public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        // The push side is judged from the root's position, not this object's. The factor 20
        // equals IMPACT_FORCE_MULTIPLIER.
        return new Vector3(((aPosition - transform.root.position).x > 0 ? 1 : -1) * impactForce.x, impactForce.y, 0) * 20;
    }

    private void OnParticleCollision(GameObject other)
    {
        // GetCollisionEvents fills the reused list and returns the event count, which bounds the
        // loop below.
        var events = part.GetCollisionEvents(other, collisionEvents);
        ShootableScript shootable = other.GetComponentInParent<ShootableScript>();
        if (shootable)
        {
            for (int i = 0; i < events; i++)
            {
                shootable.hit(this, transform.position, collisionEvents[i].intersection);
            }
        }
    }
}
