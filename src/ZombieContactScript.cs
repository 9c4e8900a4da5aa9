/*
 * Zombie contact weapon that hits only players, at the point of the touched collider's bounds
 * nearest the player's position. It does nothing while the parent ZombieMovementScript reports
 * rising.
 */
using UnityEngine;

public class ZombieContactScript : ContactWeaponScript
{
    private ZombieMovementScript zombieScript;
    
    private void Start()
    {
        zombieScript = transform.parent.GetComponent<ZombieMovementScript>();
    }

    // Ignore cases where a zombie is at floor level.
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        ShootablePlayerScript shootable = collision.gameObject.GetComponentInParent<ShootablePlayerScript>();
        if (shootable && !zombieScript.rising)
        {
            shootable.hit(this, transform.position, collision.bounds.ClosestPoint(shootable.transform.position));
        }
    }
}
