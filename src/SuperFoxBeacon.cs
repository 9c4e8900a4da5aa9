/*
 * A destructible beacon that circles its parent and draws a laser to the next beacon in a chain.
 * Each frame, Update pushes it outward and spins it about the z axis while its distance pulses on
 * a sine wave. LateUpdate then stretches and rotates the laser sprite to reach m_nextBeacon. Hits
 * from the listed weapon types lower hitPoints. At zero the beacon explodes and destroys itself,
 * its own laser and the previous beacon's laser, which points at it. A beacon that has lost its
 * laser and has no previous beacon also destroys itself.
 */
using System.Collections;
using UnityEngine;

public class SuperFoxBeacon : ShootableScript
{
    private tk2dSprite m_sprite;
    private Color m_spriteDefaultColor;

    public SuperFoxBeacon m_nextBeacon = null;
    public SuperFoxBeacon m_previousBeacon = null;

    private float m_sineSpeed = 0;

    public tk2dTiledSprite m_laser = null;
    private Vector2 m_laserDimensions;
	public float m_speedRotation = 300f;
	public float m_speedExpansion = 100f;
	public float m_speedGrowth = 100f;
    public int hitPoints = 30;
    private bool destructed = false;
    private float amplitude = 30f;
    private float minDistance;

    void Awake()
    {
        m_sprite = GetComponent<tk2dSprite>();
        m_spriteDefaultColor = m_sprite.color;
        m_laser = GetComponentInChildren<tk2dTiledSprite>();
        m_laserDimensions = m_laser.dimensions;
    }

    void Start()
    {
        // The starting radius is the beacon's initial distance from its parent; Update then grows
        // it by m_speedGrowth per second.
        minDistance = transform.localPosition.magnitude;
    }

    private void Update()
    {
        minDistance += m_speedGrowth * Time.deltaTime;
        // The sine term maps to the range 0..amplitude, so with amplitude 30 the beacon sits
        // between minDistance and minDistance + 30 from its parent.
        float distance = ((Mathf.Sin(Time.time * m_speedExpansion) +1 )* amplitude/2) + minDistance;
        Vector3 tmp = transform.localPosition.normalized * distance;
		// Turns the scaled position by m_speedRotation degrees per second about the z axis; at 300
		// and a 0.02 s frame that is 6 degrees.
		transform.localPosition = Quaternion.AngleAxis(m_speedRotation*Time.deltaTime, Vector3.forward) * tmp;
    }

    private void LateUpdate()
    {
        if (m_laser != null && m_nextBeacon != null)
        {
            Vector3 direction = m_nextBeacon.transform.position - transform.position;
            m_laserDimensions.y = direction.magnitude;
            float angle = Vector3.Angle(direction, Vector3.up);
            float xDirection = Vector3.Dot(direction, Vector3.right);
            // Vector3.Angle is unsigned, so the sign comes from the x component: a next beacon to
            // the right gets a negative, clockwise angle.
            angle = xDirection < 0 ? angle : -angle;
            
            m_laser.transform.eulerAngles = Vector3.forward * angle;
            m_laser.dimensions = m_laserDimensions;
        }
        if(m_laser == null && m_previousBeacon == null)
        {
            processDestroy();
        }
    }
    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool toReturn = false;
        if (!destructed && IsAffectedBy(aSource))
        {
            toReturn = true;
            flash(Color.white);
            hitPoints -= aSource.getDamage(transform.position);
            if(hitPoints <=0)
            {
                Vector3 creationPosition = gameObject.transform.position;
                creationPosition.z = -2.4f;
                GameObject explosionClone = PoolManager.instance.InstantiatePooled("Explosion", creationPosition, Quaternion.identity, null);
                ExplosionScript explosion = explosionClone.GetComponent<ExplosionScript>();
                explosion.setNbScories(0);
                explosion.setOrigin(null);
                explosion.explode();
                processDestroy();
            }
        }
        return toReturn;
    }

    private void processDestroy()
    {
        destructed = true;
        if( m_laser !=null )
        {
            Destroy(m_laser.gameObject);
        }
        if ( m_previousBeacon != null && m_previousBeacon.m_laser != null)
        {
            Destroy(m_previousBeacon.m_laser.gameObject);
        }
        Destroy(gameObject, 0.1f);
    }
    protected void flash(Color a_color)
    {

        StartCoroutine(_startFlash(a_color));
    }

    IEnumerator _startFlash(Color a_color)
    {
        m_sprite.color = a_color;
        yield return new WaitForSeconds(.05f);
        // After the flash, a destroyed beacon is left invisible instead of going back to its
        // normal colour.
        m_sprite.color = destructed ? Color.clear : m_spriteDefaultColor;
    }


    public override bool IsAffectedBy(WeaponScript aSource)
    {
        return aSource.GetType() == typeof(ParticuleWeaponScript)
            || aSource.GetType() == typeof(MeleeWeaponScript)
            || aSource.GetType() == typeof(ExplosiveWeaponScript)
            || aSource.GetType() == typeof(SuperMauriceSniperControl)
            || aSource.GetType() == typeof(SuperBrutoStomper)
			|| aSource.GetType() == typeof(ContactWeaponScript);
    }
}
