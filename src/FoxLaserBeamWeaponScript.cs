/*
 * Laser beam variant that passes each target hit on to linked beacons. After the usual flash,
 * pooled particle, sound and hit on the touched target, it also hits m_nextBeacon and m_beacon
 * when they are set.
 */
using UnityEngine;

public class FoxLaserBeamWeaponScript : LaserbeamWeaponScript
{
    public SuperFoxBeacon m_nextBeacon;
    public SuperFoxBeacon m_beacon;

    /// <summary>
    /// Repeats the base beam's handling rather than calling it, then adds the beacon hits. The
    /// beacons receive the touched collider's centre as their hit point.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (activated)
        {
            ShootableScript shootable = collision.gameObject.GetComponentInParent<ShootableScript>();
            if (shootable && shootable.IsAffectedBy(this))
            {
                SpriteCameraFade spriteFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
                spriteFade.SetScreenOverlayColor(Color.white);
                spriteFade.StartFade(new Color(1, 1, 1, 0), 0.05f);

                Vector3 particlePos = collision.bounds.center;
                GameObject obj = PoolManager.instance.InstantiatePooled("LaserBeamParticle", particlePos, Quaternion.identity);
                PoolManager.instance.DestroyPooled(obj, 0.8f);
                soundManager.play(29);

                shootable.hit(this, transform.position, particlePos);

                // Also hit the beacons linked to this beam
                if (m_nextBeacon != null)
                {
                    m_nextBeacon.hit(this, transform.position, particlePos);
                }
                if (m_beacon != null)
                {
                    m_beacon.hit(this, transform.position, particlePos);
                }
            }
        }
    }
}
