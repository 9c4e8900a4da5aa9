/*
 * Toggleable laser beam: activate flips the on state and swaps the sprite animation. While the
 * beam is on, contact with a target that accepts this weapon flashes the screen white, spawns a
 * pooled particle at the contact for 0.8 seconds, plays a sound and calls hit.
 */
using UnityEngine;

public class LaserbeamWeaponScript : ContactWeaponScript, IActivable
{
    [HideInInspector]
    public bool activated = false;

    
    public void activate()
    {
        // Each call toggles, so two calls return the beam to its starting state.
        activated = !activated;
        if (activated)
        {
            GetComponent<tk2dSpriteAnimator>().Play("Laser_active");
        }
        else
        {
            GetComponent<tk2dSpriteAnimator>().Play("Laser_idle");
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (activated)
        {
            ShootableScript shootable = collision.gameObject.GetComponentInParent<ShootableScript>();
            if (shootable && shootable.IsAffectedBy(this))
            {
                SpriteCameraFade spriteFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
                spriteFade.SetScreenOverlayColor(Color.white);
                // The overlay is set to white, then faded to transparent white over 0.05 seconds.
                spriteFade.StartFade(new Color(1, 1, 1, 0), 0.05f);

                Vector3 particlePos = collision.bounds.center;
                GameObject obj = PoolManager.instance.InstantiatePooled("LaserBeamParticle", particlePos, Quaternion.identity);
                PoolManager.instance.DestroyPooled(obj, 0.8f);
                soundManager.play(29);
                
                shootable.hit(this, transform.position, particlePos);
            }
        }
    }
}
