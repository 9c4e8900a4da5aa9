/*
 * A player-steered rocket. SetOwner starts control: it sets the owner's preventControlHandling and
 * bypassAnimation flags and attaches a RocketControl to the owner. Control ends when action 4 is
 * released, on explosion or on pool deactivation, and stopControl clears those flags. While active
 * the rocket is registered with the camera as a followable and carries a "Control_it" marker
 * child. It explodes on collision or when it stalls.
 */
using UnityEngine;

public class RocketScript : ExplosiveScript, IFollowable 
{
    private CameraScrollingScript scrollingManager;
    public Rigidbody2D body;

    private Transform spriteChild;
    
    /// <summary>
    /// This guard makes stopControl do its work at most once per control session.
    /// </summary>
    private bool isControlled = true;

    private GameObject control_it;
    private Object controlPrefab;

    private RocketControl currentControl;

    public override void Awake()
    {
        base.Awake();
        scrollingManager = GameObject.Find("ScrollingManager").GetComponentInChildren<CameraScrollingScript>();
        spriteChild = transform.FindChild("Sprite");
        body = GetComponent<Rigidbody2D>();

        controlPrefab = Resources.Load("Control_it");
    }

    public void startControl()
    {        
        isControlled = true;
        // Both flags stay set while RocketControl drives the rocket, and stopControl clears them.
        owner.preventControlHandling = true;
        owner.bypassAnimation = true;

        currentControl = owner.gameObject.AddComponent<RocketControl>();
        currentControl.rocketScript = this;
    }

    public void stopControl()
    {
        if (isControlled)
        {  
            isControlled = false;       
			// The owner flags are restored only when both owner and control still exist; otherwise
			// only isControlled is cleared.
			if(owner != null && currentControl != null)
			{
		        Destroy(currentControl);
                currentControl = null;
                owner.preventControlHandling = false;
                owner.bypassAnimation = false;
			}
        }
    }

    void Update()
    {
        float angle = Vector3.Angle(Vector3.right, body.velocity);
        float sign = Vector3.Dot(body.velocity, Vector3.up) < 0 ? -1 : 1;
        // The heading becomes a signed z angle offset by -90, so a rocket flying right is rotated
        // -90.
        spriteChild.eulerAngles = new Vector3(0, 0, sign * angle - 90);
        if(!m_exploded)
        {
            if(body.velocity.magnitude<0.1f)
            {
                explodeThenDestroy(0.8f);
            }
        }
    }

    override protected void OnCollisionEnter2D(Collision2D collision)
    {
        explodeThenDestroy(0.8f);
    }

    protected override void proceedExplosion(Collider2D a_IgnoredCollider = null)
    {
        base.proceedExplosion(a_IgnoredCollider);

		GetComponentInChildren<ShootableRocketScript>().m_active = false;
        // Control is released before deactivation so the owner gets input back as soon as the
        // rocket blows up.
        stopControl();
        gameObject.SetActive(false);
        
    }

    public bool isFollowable()
    {
        return true;
    }

    public override void SetOwner(PlayerControlScript a_owner)
    {
        base.SetOwner(a_owner);
        startControl();
    }

    public override void OnPoolActivate()
    {
        base.OnPoolActivate();
        GetComponentInChildren<ShootableRocketScript>().m_active = true;
        scrollingManager.appendFollowable(this);
        // The marker spawns 30 units above the rocket and is parented to it so it follows along;
        // OnPoolDeactivate destroys it.
        control_it = (GameObject)Instantiate(controlPrefab,transform.position+Vector3.up*30,Quaternion.identity);
        control_it.transform.parent=transform;
    }

    public override void OnPoolDeactivate()
    {
        base.OnPoolDeactivate();

        stopControl();

		if(owner != null && currentControl != null)
		{
	        Destroy(currentControl);
            currentControl = null;
		}

        if(control_it!=null)
        {
           Destroy(control_it);
        }
        scrollingManager.removeFollowable(this);
    }
}
