/*
 * Common base for weapons. It holds the inspector values for damage, duration and impact force. In
 * Awake it finds the scene's SoundManager and SceneManager objects by name and the owning
 * PlayerControlScript above it; subclasses that override Awake call base.Awake to get these.
 */
using UnityEngine;

public abstract class WeaponScript : MonoBehaviour
{
    public const float IMPACT_FORCE_MULTIPLIER = 20.0f;

    public int damage;
    public float shotDuration; //This var might be changed if we need to
    public Vector3 impactForce;

    protected SoundManager soundManager;
    protected PlayerManagerGeneric playerManager;

	public abstract int getDamage(Vector3 aPosition);
    public abstract float getShotDuration(Vector3 aPosition);
	public abstract Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition);
	public PlayerControlScript origin;

    public virtual void Awake()
    {
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManagerGeneric>();
        origin = transform.GetComponentInParent<PlayerControlScript>();
    }    
}
