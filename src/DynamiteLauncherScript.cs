/*
 * Lets a player throw pooled explosives from a held stack. Update records when the fourth action
 * button is pressed, and on release turns the hold time and the direction keys into an impulse and
 * a torque. launch() applies these to a new pooled projectile, starts its fuse, lowers the
 * inherited actualCount, detaches the item at zero, redraws the views and raises onLaunch. Start
 * must run first, because Update needs the player manager and launch needs the sound manager.
 */
using UnityEngine;

public class DynamiteLauncherScript : CountableItemObject
{

	public string dynamitePrefab;
	public float timeBeforeExplosion = 2f;
    public delegate void LauncherEvent();
    /// <summary>
    /// Called at the end of each launch, after the count and the views have been updated.
    /// </summary>
    public LauncherEvent onLaunch;

	public Vector3 minLaunchForce = new Vector3(1f, 0.5f, 0f);
	public Vector3 maxLaunchForce = new Vector3(2f, 2f, 0f);
	public float minLaunchRotation = -5f;
	/// <summary>
	/// Both ends are negative, and the chosen value is multiplied by the player's direction, so the
	/// spin follows the facing side.
	/// </summary>
	public float maxLaunchRotation = -50f;

	/// <summary>
	/// Elapsed hold time is clamped to 0..maxLaunchTime, but Lerp also clamps its t to 0..1. With
	/// the default of 1, a 0.5 s hold gives force (1.5, 1.25, 0) and rotation -27.5.
	/// </summary>
	public float maxLaunchTime = 1f;

	private float startLaunchTime;

	private bool keyDownPressed = false;
	private bool keyUpPressed = false;
	private bool preKeyDownPressed = false;
	private bool preKeyUpPressed = false;

	// state
	protected SoundManager soundManager;
    protected PlayerManager playerManager;

	public virtual void Start()
	{
		playerScript = GetComponentInParent<PlayerControlScript>();
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
	}

	public virtual void Update()
	{
        // Input is read only in the IN_GAME state while unpaused. Every player condition and a
        // positive count must also hold, so launch never runs with an empty stack.
        if (playerManager != null && playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME && !playerManager.paused)
        {
		    if(playerScript != null &&
		       playerScript.canThrowItem && 
		       !playerScript.isHoldingLoot && 
		       !playerScript.isDead() && !playerScript.isDying() && 
		       !playerScript.preventControlHandling &&
            actualCount > 0) {
			    if(playerScript.action4WasPressed())
			    {
				    // Release measures against this time, so a release with no press recorded here
				    // uses an older press and is clamped to the maximum force.
				    startLaunchTime = Time.time;
			    }
			
			    if(playerScript.action4WasReleased())
			    {
				    // A down throw needs down held with no horizontal key, and is never made for
				    // prefabs whose name contains "Rocket".
				    keyDownPressed = playerScript.downKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed() && !dynamitePrefab.Contains("Rocket");
				    keyUpPressed = playerScript.upKeyPressed() && !playerScript.leftKeyPressed() && !playerScript.rightKeyPressed();
				    int dir = playerScript.getPlayerDirection();
				    Vector3 launchForce = Vector3.Lerp(minLaunchForce, maxLaunchForce, Mathf.Clamp(Time.time - startLaunchTime, 0, maxLaunchTime));
				    float torqueForce = Mathf.Lerp(minLaunchRotation, maxLaunchRotation, Mathf.Clamp(Time.time - startLaunchTime, 0, maxLaunchTime)) * dir;

				    if(keyUpPressed || preKeyUpPressed) {
					    // The throw becomes straight up at the same strength. It gets 1.5 times
					    // that strength unless the prefab name contains "Rocket" or "Boomarang":
					    // the default minimum (1, 0.5, 0) has magnitude about 1.12 and becomes
					    // about 1.68 upward.
					    launchForce = Vector3.up * launchForce.magnitude * (!dynamitePrefab.Contains("Rocket") && !dynamitePrefab.Contains("Boomarang") ? 1.5f : 1.0f);
				    }
				
				    // This is checked after the up case, so holding both up and down throws
				    // downward.
				    if(keyDownPressed || preKeyDownPressed) {
					    launchForce = Vector3.down * launchForce.magnitude;
				    }

				    // The horizontal part is mirrored by facing; vertical throws have x of zero
				    // and stay unchanged.
				    launchForce.Set(launchForce.x * dir, launchForce.y, launchForce.z);
				    launch(launchForce, torqueForce);
			    }
		    }
        }
	}

	protected virtual void launch(Vector3 _launchForce, float _torqueForce)
	{
		soundManager.play(15);
		// The projectile spawns at the thrower's position, which is why its collider is set to
		// ignore the player's below.
		GameObject dynamiteObject = PoolManager.instance.InstantiatePooled(dynamitePrefab, playerScript.transform.position, Quaternion.identity);
		ExplosiveScript explosiveScript = dynamiteObject.GetComponentInChildren<ExplosiveScript>();
		explosiveScript.SetOwner(playerScript);
		
		// Getting collider infos
		Collider2D dynamiteCollider = dynamiteObject.GetComponentInChildren<BoxCollider2D>();

		// Disabling collision between dynamite's collider and player's 
		Physics2D.IgnoreCollision(dynamiteCollider, playerScript.GetComponentInChildren<BoxCollider2D>());

		// starting dynamite launch
		Rigidbody2D dynamiteRigidbody = dynamiteObject.GetComponentInChildren<Rigidbody2D>();
		// Impulse mode applies the whole launch force at once instead of over time.
		dynamiteRigidbody.AddRelativeForce(_launchForce, ForceMode2D.Impulse);
		dynamiteRigidbody.AddTorque(_torqueForce);

		// A zero or negative delay starts no timed explosion here.
		if(timeBeforeExplosion > 0.0f)
		{
			explosiveScript.explodeAndDestroy(timeBeforeExplosion);
		}

		actualCount--;
		
		// Because Update only calls launch with a positive count, this is reached once, when the
		// last item is thrown.
		if(actualCount == 0) {
			playerScript.detachItem();
		}

		UpdateView();

        if (onLaunch != null) {
            onLaunch();
        }
	}
}
