/*
 * Pooled explosive mine that sticks to the first tilemap or breakable surface it collides with. It
 * aligns to the surface, becomes a kinematic trigger parented to that surface, and enables its
 * detection zone half a second later. Once the zone is enabled, it calls explodeAndDestroy if the
 * surface is gone or inactive; it also calls it when the surface raises OnDestroying. Pool
 * activation and deactivation return it to a free physics body.
 */
using UnityEngine;
using System.Collections;

public class MineScript : ExplosiveScript
{
    private Rigidbody2D body;
    private tk2dSpriteAnimator spriteAnimator;
    private BoxCollider2D m_detectionZone;
    private GameObject m_support;
    private Transform m_DefaultParent;

    public override void Awake()
    {
        base.Awake();
        m_detectionZone = transform.FindChild ("DetectionZone").GetComponent<BoxCollider2D>();
        body = GetComponent<Rigidbody2D>();
        spriteAnimator = GetComponent<tk2dSpriteAnimator>();
    }


	// Use this for initialization
	void Start () {
        // Remembers the spawn parent so deactivation can detach the mine from its surface.
        m_DefaultParent = transform.parent;
	}
    
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Tilemap") || collision.gameObject.CompareTag("Breakable"))
        {
            // The contact normal is dotted with up and rounded: 1 for a floor, -1 for a ceiling
            // and 0 for a wall. A normal tilted 45 degrees still rounds to 1.
            int ny = Mathf.RoundToInt(Vector3.Dot(collision.contacts[0].normal, Vector3.up));
            if (ny != 0)
            {
                // A floor keeps 0 degrees and a ceiling turns it 180; the mine is then moved
                // vertically onto the contact point.
                transform.eulerAngles = new Vector3(0, 0, ny > 0 ? 0 : 180);
                transform.Translate(0, (collision.contacts[0].point.y - transform.position.y) + (ny>0 ? 1 : -1)* 0f, 0, Space.World);
            }
            else
            {
                // For a wall, a normal pointing left gives 90 degrees and one pointing right gives
                // 270; the mine is then moved horizontally onto the contact point.
                int nx = Mathf.RoundToInt(Vector3.Dot(collision.contacts[0].normal, Vector3.left));
                if (nx != 0)
                {
                    transform.eulerAngles = new Vector3(0, 0, nx > 0 ? 90 : 270);
                    transform.Translate((collision.contacts[0].point.x - transform.position.x) + (nx < 0 ? 1 : -1) * 0f, 0, 0, Space.World);
                }
            }
            
            spriteAnimator.Play("Mine_ready");
            m_support = collision.gameObject;
            // Only the first breakable type found on the support is subscribed.
            ShootableBreakableScript shootableBreakable = m_support.GetComponent<ShootableBreakableScript>(); ;
            if (shootableBreakable != null )
            {
                shootableBreakable.OnDestroying += explodeAndDestroy;
            }
            else
            {
                ShootableBreakableMultiSpritesScript shootableBreakableMultiSprites = m_support.GetComponent<ShootableBreakableMultiSpritesScript>();
                if (shootableBreakableMultiSprites != null)
                {
                    shootableBreakableMultiSprites.OnDestroying += explodeAndDestroy;
                }
            }

            // As a kinematic trigger the mine stops reacting to physics and gets no further
            // collision callbacks. Parenting makes it move with its support.
            body.isKinematic = true;
            GetComponent<BoxCollider2D>().isTrigger = true;
            transform.parent = m_support.transform;
            StartCoroutine(startDectection());
        }

    }

    IEnumerator startDectection()
    {
        // The detection zone stays disabled for the first half second after the mine attaches.
        yield return new WaitForSeconds(0.5f);
        m_detectionZone.enabled = true;
    }

    void Update()
    {
        // Checked only once the zone is enabled; a destroyed support compares equal to null in
        // Unity.
        if (m_detectionZone.enabled )
        {
            if (m_support == null || !m_support.activeInHierarchy)
            {
                explodeAndDestroy();
            }
        }
    }

    public override void OnPoolActivate()
    {
        base.OnPoolActivate();

        // Clears any previous attachment so the reused mine falls and sticks afresh.
        m_support = null;
        m_detectionZone.enabled = false;
        body.isKinematic = false;
        GetComponent<BoxCollider2D>().isTrigger = false;
        spriteAnimator.SetFrame(0);
    }

    public override void OnPoolDeactivate()
    {
        base.OnPoolDeactivate();

        // Removes the OnDestroying handlers so a later destruction of the old support does not
        // reach a pooled mine.
        if (m_support != null)
        {
            ShootableBreakableScript shootableBreakable = m_support.GetComponent<ShootableBreakableScript>();
            if (shootableBreakable != null) shootableBreakable.OnDestroying -= explodeAndDestroy;
            ShootableBreakableMultiSpritesScript shootableBreakableMultiSprites = m_support.GetComponent<ShootableBreakableMultiSpritesScript>();
            if (shootableBreakableMultiSprites != null) shootableBreakableMultiSprites.OnDestroying -= explodeAndDestroy;
        }

        spriteAnimator.Play("Mine_ready");
        transform.parent = m_DefaultParent;
        spriteAnimator.Stop();
        spriteAnimator.SetFrame(0);
        m_detectionZone.enabled = false;
        body.isKinematic = false;
    }
}
