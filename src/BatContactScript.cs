/*
 * Bat contact trigger that deals no damage of its own: when it touches a player other than the
 * bat's owner, it attaches the parent bat to that player by calling StuckTo on the
 * BatMovementScript found in Awake.
 */
using UnityEngine;

public class BatContactScript : ContactWeaponScript
{
    BatMovementScript m_bat;

    public override void Awake()
    {
        base.Awake();
        m_bat = GetComponentInParent<BatMovementScript>();
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        // Objeto de collision
        if (collision.gameObject.CompareTag("Player"))
        {
            PlayerControlScript playerControl = collision.gameObject.GetComponentInParent<PlayerControlScript>();
            if (playerControl != null && m_bat.m_Owner != playerControl)
            {
                // Stuck to him
                m_bat.StuckTo(playerControl);
            }
        }
    }
}
