/*
 * Base for weapons that hurt on 2D trigger contact, with fixed damage and duration. The trigger
 * finds a ShootableScript among the touched object's parents and calls hit at the touched
 * collider's bounds centre. Subclasses override OnTriggerEnter2D to add conditions.
 */
using UnityEngine;

public class ContactWeaponScript : WeaponScript 
{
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
        // X = Impulso en general
        // Y = Direccion del que aplica
        Vector3 retVel =  ((aPosition - transform.position).x > 0 ? 1 : -1) * impactForce.x * Vector3.right
                            + Vector3.up * impactForce.y;

        retVel *= WeaponScript.IMPACT_FORCE_MULTIPLIER;

        return retVel;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////
    // HIERARCHIE PRIVATE METHODS
    ///////////////////////////////////////////////////////////////////////////////////////////////////

    // Objeto enlazado a la collision 
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        ShootableScript shootable = collision.gameObject.GetComponentInParent<ShootableScript>();
        if (shootable)
        {
            shootable.hit(this, transform.position, collision.bounds.center);
        }
    }
}
