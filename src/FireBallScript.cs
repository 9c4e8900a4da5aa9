/*
 * Drives a pooled fireball. Activation launches it within 120° of straight up, keeps its box
 * collider off briefly, and starts a lifetime coroutine that later shrinks it and calls
 * PoolManager.DestroyPooled. Hitting the top or side of a Tilemap or Breakable surface sticks the
 * ball there, parented to that surface. The lifetime then ends early once the surface is gone or
 * inactive.
 */
using UnityEngine;
using System.Collections;

public class FireBallScript : MonoBehaviour, IPooledObject {
    private Rigidbody2D body;
    private tk2dSpriteAnimator spriteAnimator;
    private BoxCollider2D m_detectionZone;
    private ParticleSystem particles;
    private GameObject m_contactZone;
    private GameObject m_support;
    private bool m_stucked = false;
    private float m_colliderDelay = 0.1f;
    /// <summary>
    /// Captured in Start, then restored on deactivation and when a breakable support raises
    /// OnDestroying.
    /// </summary>
    private Transform m_DefaultParent;

    public float m_lifeTime = 4;
    public float m_fadeTime = 2;

    void Awake() {
        m_contactZone = transform.FindChild("ContactZone").gameObject;
        body = GetComponent<Rigidbody2D>();
        particles = GetComponentInChildren<ParticleSystem>();
    }

    void Start() {
        m_DefaultParent = transform.parent;       
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Tilemap") || collision.gameObject.CompareTag("Breakable")) {
            // The rounded dot of the contact normal with up is 1 on floors, 0 on walls and -1 on
            // ceilings, so only normals pointing mostly downward are ignored.
            int normalAligned = Mathf.RoundToInt(Vector3.Dot(collision.contacts[0].normal, Vector3.up)); 
            if(normalAligned >= 0){
                transform.Translate(0, collision.contacts[0].point.y - transform.position.y, 0, Space.World);
                m_stucked = true;
                body.isKinematic = true;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                m_support = collision.gameObject;
                transform.parent = m_support.transform;
                // Only one of the two breakable script types is subscribed per hit, checked in
                // this order; unattach puts the ball back under its default parent.
                ShootableBreakableScript bScript = m_support.GetComponent<ShootableBreakableScript>();
                if (bScript != null) {
                    bScript.OnDestroying += unattach;
                } else {
                    ShootableBreakableMultiSpritesScript bsScript = m_support.GetComponent<ShootableBreakableMultiSpritesScript>();
                    if (bsScript != null) {
                        bsScript.OnDestroying += unattach;
                    }
                }
            }
        }
    }

    void unattach() {
        transform.parent = m_DefaultParent;
    }

    public void SetInitialDirection(float aMin, float aMax) {
        // The angle in degrees about z rotates Vector3.up. Speed is 150 to 250 (30–50 times 5) and
        // uniform scale is 0.2 to 0.8.
        Quaternion aQuaternion = Quaternion.AngleAxis(Random.Range(aMin, aMax), Vector3.forward);
        body.velocity = aQuaternion * Vector3.up * (Random.Range(30f, 50f) * 5f);
        transform.localScale = Vector3.one * Random.Range(0.2f, 0.8f);
    }

    public void OnPoolActivate() {
        SetInitialDirection(-120,120);
        m_support = null;
        m_stucked = false;
        m_contactZone.SetActive(true);
        body.isKinematic = false;
        StartCoroutine("cr_activateCollider");
        StartCoroutine("cr_coroutine");
        particles.Play();
    }

    public void OnPoolDeactivate() {
        StopCoroutine("cr_coroutine");
        StopCoroutine("cr_activateCollider");
        transform.parent = m_DefaultParent;
    }

    /// <summary>
    /// The collider stays disabled until m_colliderDelay (0.1 s) has passed, checked at each
    /// frame's end.
    /// </summary>
    IEnumerator cr_activateCollider() {
        float startTime = Time.time; ;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        while (Time.time - startTime < m_colliderDelay) {
            yield return new WaitForEndOfFrame();
        }
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    IEnumerator cr_coroutine() {
        float startTime = Time.time;
        // Waits out m_lifeTime, but stops early if the ball is stuck and its support has become
        // null or inactive.
        while (Time.time - startTime < m_lifeTime && (!m_stucked || m_support != null && m_support.activeInHierarchy)) {
            yield return new WaitForEndOfFrame();
        }

        particles.Stop();
        m_contactZone.SetActive(false);

        startTime = Time.time;
        Vector3 initialScale = transform.localScale;
        while (Time.time - startTime < m_fadeTime) {
            // Linear shrink: with m_fadeTime 2, the factor is 0.75 after 0.5 s.
            float factor = 1-((Time.time - startTime) / m_fadeTime);
            transform.localScale = initialScale*factor;
            yield return new WaitForEndOfFrame();
        }

        PoolManager.instance.DestroyPooled(gameObject);
    }
}
