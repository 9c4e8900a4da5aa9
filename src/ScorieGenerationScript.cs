/*
 * A pooled debris fragment. On activation it is launched at a random angle and speed, and each
 * frame it is rotated to face its velocity. Its collider turns on after colliderEnableTime. After
 * colliderDieTime it fades and shrinks over colliderDeathLength, after which the collider goes off
 * and the smoke stops. It returns to the pool after destroyTime, and its first collision with
 * anything that carries a ShootableScript hits that target once.
 */
using UnityEngine;

public class ScorieGenerationScript : MonoBehaviour, IPooledObject 
{
    private Vector3 rotation;
    private float defaultZRotation;
    private Rigidbody2D body;
    private GUIText debug;
    private BoxCollider2D _collider;
    public float colliderEnableTime = 0.1f;
    public float colliderDieTime = 1f;
    public float colliderDeathLength=0.5f;
    public float destroyTime=2;
    float startTime;
    tk2dSprite sprite;
    Color initialColor;
    ParticleSystem smokeSystem;
    private bool activated = true;

    void Awake()
    {
        rotation = gameObject.transform.eulerAngles;
        defaultZRotation = rotation.z;
        body = GetComponent<Rigidbody2D>();
        _collider = gameObject.GetComponentInChildren<BoxCollider2D>();
        sprite = gameObject.GetComponentInChildren<tk2dSprite>();
        smokeSystem=gameObject.GetComponentInChildren<ParticleSystem>();
        initialColor = sprite.color;
        // The collider starts off so a fragment does not collide at the moment it spawns.
        _collider.enabled = false;
    }

    void Update()
    {
        // Vector3.Angle is unsigned, so headings mirrored about vertical get the same rotation.
        rotation.z = Vector3.Angle(Vector3.up, body.velocity)+defaultZRotation;
        gameObject.transform.eulerAngles = rotation;
        if(Time.time - startTime>colliderEnableTime && !_collider.enabled)
        {
            _collider.enabled = true;
        }

        if (Time.time - startTime > colliderDieTime)
        {
            Color c = sprite.color;
            // Alpha and scale both drop by dt/colliderDeathLength each frame; with 0.5 they fall
            // by about 1 over 0.5 s, from full to roughly zero.
            c.a -= Time.deltaTime / colliderDeathLength;
            sprite.color = c;
            sprite.scale -= Vector3.one * (Time.deltaTime / colliderDeathLength);
            if (Time.time - startTime > colliderDieTime + colliderDeathLength)
            {
                _collider.enabled = false;
                smokeSystem.Stop();
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // activated limits each launch to one hit; initialize resets it.
        if (activated)
        {
            // Searches from the root of the hit object, so a ShootableScript anywhere in that
            // hierarchy counts.
            ShootableScript s = collision.gameObject.transform.root.gameObject.GetComponentInChildren<ShootableScript>();
            if (s)
            {
                Vector3 dir = collision.transform.root.position - transform.position;
                dir = dir.normalized;
                s.hit(GetComponentInChildren<WeaponScript>(), transform.position,collision.contacts[0].point);
               activated = false;
            }
        }
    }

    void initialize()
    {   

        // The direction is within 120 degrees of straight up, and the speed is 600 to 1000 (30 to
        // 50 times 20).
        Quaternion rotationAngle = Quaternion.AngleAxis(Random.Range(-120f, 120f), Vector3.forward);
        body.velocity = rotationAngle*(Vector3.up* Random.Range(30f,50f)*20);
        rotation.z = Vector3.Angle(Vector3.up, body.velocity)+defaultZRotation;
        gameObject.transform.eulerAngles = rotation;
        sprite.color = initialColor;
        startTime = Time.time;
        sprite.scale = Vector3.one;
        activated = true;
        smokeSystem.Play();
        // Schedules the return to the pool after destroyTime, whatever the fragment hits.
        PoolManager.instance.DestroyPooled(gameObject, destroyTime);
    }

    public void OnPoolActivate()
    {
        initialize();
    }

    public void OnPoolDeactivate()
    {
    }
}
