/*
 * An explosive that sticks to players. Hitting a Player-tagged object stops it, turns it into a
 * kinematic trigger, parents it to that object and records the PlayerControlScript above as its
 * support. It credits the owner with a combo when the support is a different player. Update
 * releases it once the support is missing or dead. Pool activation resets its physics and
 * animation and restores collision with the owner after one second; deactivation restores the
 * saved parent.
 */
using UnityEngine;
using System.Collections;

public class StickyScript : ExplosiveScript
{
	Rigidbody2D body;
	BoxCollider2D objectCollider;
	tk2dSpriteAnimator spriteAnimator;
	TrailRenderer trail;

    private PlayerControlScript m_support;
    private Transform m_defaultParent;
    private bool m_stucked = false;
    private bool m_parentSaved = false;

    public override void Awake() 
    {
        base.Awake();

        body = GetComponent<Rigidbody2D> ();
		objectCollider = GetComponent<BoxCollider2D>();
		spriteAnimator = GetComponent<tk2dSpriteAnimator>();
		trail = GetComponent<TrailRenderer> ();
    }

	override protected void OnCollisionEnter2D(Collision2D collision)
	{
        if (collision.gameObject.CompareTag("Player"))
		{
			body.velocity = Vector3.zero;
			body.isKinematic = true;
			GetComponent<Collider2D>().isTrigger = true;

            // The parent is saved only on the first stick after activation, so sticking again
            // cannot overwrite the pool parent; OnPoolActivate clears the flag.
            if (!m_parentSaved) {
                m_defaultParent = transform.parent;
                m_parentSaved = true;
            }
            transform.parent = collision.gameObject.transform;

			trail.enabled = false;
		
		    m_support = collision.gameObject.GetComponentInParent<PlayerControlScript>();
		    m_stucked = true;

			// OwnerPlayer stat -- Only the main player count stats !
			if(owner != null && (m_support == null || owner.getPlayerNumber() != collision.gameObject.GetComponentInParent<PlayerControlScript>().getPlayerNumber()))
			{    
				owner.GetComponent<ComboHandler>().processCombo(0, ComboHandler.buildComboFlagsFromSingle(ComboFlags.TACT_STICKY));
				if(owner.IsMainPlayer()) {
					// Only the main player's progression counts the stick.
					ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALSTICKYSTICKED, 1);
				}
			}
		}
	}

	/// <summary>
	/// Raises the clip rate threefold after 3 s and threefold again after 2 more seconds, ninefold
	/// in all.
	/// </summary>
	IEnumerator animate() 
    {
		yield return new WaitForSeconds (3);
		this.spriteAnimator.ClipFps *= 3;
		
		yield return new WaitForSeconds (2);
		this.spriteAnimator.ClipFps *= 3;
	}

	void reactivateCollisionWithPlayer() 
	{
		// Passing false restores collision between this collider and the owner's collider.
		Physics2D.IgnoreCollision(this.objectCollider, owner._collider, false);
	}

	public override void OnPoolActivate ()
	{
		base.OnPoolActivate ();

		body.isKinematic = false;
		trail.enabled = true;
		m_stucked = false;
		GetComponent<Collider2D>().isTrigger = false;
		spriteAnimator.ClipFps = 0f;
		spriteAnimator.SetFrame(0);

        m_support = null;
        m_parentSaved = false;

        // The one-second delay gives the projectile time to leave the thrower before it can hit
        // them.
        Invoke("reactivateCollisionWithPlayer", 1);
	}

    public override void OnPoolDeactivate()
    {
        base.OnPoolDeactivate();
        // Returns to the parent saved at the first stick; if this activation never stuck, the
        // value left from an earlier activation is used, or null if none.
        transform.parent = m_defaultParent;
    }

    void Update() 
    {
        if(m_stucked) {
            if(m_support == null || m_support.isDead()) {
                unstuck();
            }
        }
    }

    /// <summary>
    /// Restores dynamic physics and the trail but keeps the current parent.
    /// </summary>
    void unstuck() 
    {
        body.isKinematic = false;
        trail.enabled = true;
        m_stucked = false;
        GetComponent<Collider2D>().isTrigger = false;
    }
}
