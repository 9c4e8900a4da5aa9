/*
 * A rocket that flies at a constant speed, force, and optionally homes in on a random opponent of
 * its caller. Each frame its sprite is turned to face its velocity. It explodes on any collision
 * or once it nearly stops, then deactivates itself. Initialize must run after pool activation to
 * set the caller, collision ignoring, launch direction and target.
 */
using UnityEngine;

public class RocketAutoScript : ExplosiveScript, IFollowable 
{   
    private CameraScrollingScript scrollingManager;
    public Rigidbody2D body;
    private Transform spriteChild;

	PlayerControlScript m_target = null;
	PlayerControlScript m_Caller = null;
    
    float force = 220f;

    public override void Awake()
    {
        base.Awake();
        scrollingManager = GameObject.Find("ScrollingManager").GetComponentInChildren<CameraScrollingScript>();
        spriteChild = transform.FindChild("Sprite");
        body = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
		if(m_target != null)
		{
			// Blends the normalized heading toward the target by 5*dt, then scales back to force.
			// At 60 fps that is a blend of about 0.083 per frame, so the rocket turns gradually
			// while its speed stays at 220.
			body.velocity = force * (Vector2.Lerp(body.velocity.normalized,((Vector2) (m_target.transform.position - transform.position)).normalized , 5 * Time.deltaTime));
        }

        // Vector3.Angle is unsigned (0 to 180), so the sign of the upward component turns it into
        // a signed angle. The -90 offset means a rocket flying right gets a z rotation of -90.
        float angle = Vector3.Angle(Vector3.right, body.velocity);
        float sign = Vector3.Dot(body.velocity,Vector3.up)<0?-1:1;        
        spriteChild.eulerAngles = Vector3.forward*(sign*angle-90);
        if (!m_exploded)
        {
            if (body.velocity.magnitude < 0.1f)
            {
                explodeThenDestroy(0.8f);
            }
        }
    }

    override protected void OnCollisionEnter2D(Collision2D collision)
    {        
        // Passes the caller's collider as the explosion's ignored collider.
        explodeThenDestroy(0.8f, m_Caller != null ? m_Caller._collider : null);
    }

	protected override void proceedExplosion(Collider2D a_IgnoredCollider = null)
	{
		base.proceedExplosion (a_IgnoredCollider);

		GetComponentInChildren<ShootableRocketScript>().m_active = false;
		gameObject.SetActive(false);
		
	}

    public bool isFollowable()
    {
        return true;
    }

	public void Initialize(PlayerControlScript a_caller, float a_angle, bool a_target)
	{
		m_Caller = a_caller;

		if(a_caller != null)
		{
			Physics2D.IgnoreCollision(a_caller._collider, GetComponentInChildren<Collider2D>());
		}

		// Turns the right vector by a_angle about z; for example, an angle of 90 launches straight
		// up at 220.
		body.velocity = (Vector2)(Quaternion.AngleAxis(a_angle, Vector3.forward) * Vector3.right * force);

		if(a_target)
		{
			// a_caller is dereferenced here, so homing needs a non-null caller.
			m_target = FindObjectOfType<PlayerManager>().GetRandomOpponent( a_caller.getPlayerNumber() );
		}
		else
		{
			m_target = null;
		}
	}

	public override void OnPoolActivate ()
	{
		base.OnPoolActivate ();
		GetComponentInChildren<ShootableRocketScript>().m_active = true;
	}

	public override void OnPoolDeactivate ()
	{
		base.OnPoolDeactivate ();
		if(m_Caller != null)
		{
			// Turns collision between the caller and the rocket back on, so the pooled rocket can
			// be reused by anyone.
			Physics2D.IgnoreCollision(m_Caller._collider, GetComponentInChildren<Collider2D>(), false);
		}
		scrollingManager.removeFollowable(this);
	}

    
}
