/*
 * Runs a zombie enemy that rises out of the ground and then chases a random living player in
 * bursts. OnEnable starts cr_updateMoving when a PlayerManager was found. During a match, once
 * rising is over, that coroutine alternates a move phase of 2 to 5 seconds with a rest of 2 to 6
 * seconds, picking a new target at each move phase. FixedUpdate does nothing while kinematic.
 * Otherwise it steers along x toward the target, accelerates up to _maxSpeed and writes
 * m_Velocity.x for MovableController. rise, DontRise, StartMoving and StopMoving let other code
 * drive these states.
 */
using UnityEngine;
using System;
using System.Collections;

public class ZombieMovementScript : MovableController, IFollowable
{

	//----------------------------------------------------------------
	private const		float  RAY_HEIGHT_RANGE 	= 0.98f;	// size of the player in verticality which is checked for colliding with collision boxes. 1= totally vertical, and 0 = totally horizontal
	private const		int    SUB_CONTACT_POINTS	= 4;

	//----------------------------------------------------------------
	// The player's animated sprite
	//----------------------------------------------------------------
	public	tk2dSpriteAnimator 	_animatedSprite;                                    
	public  tk2dSprite  		_sprite;

	//----------------------------------------------------------------
	// The max speed the player can have when moving under it's own strenght
	//----------------------------------------------------------------
	public 	float _acceleration;
	public 	float _braking;
	public 	float _maxSpeed;
	
	/// <summary>
	/// Converts speed into running animation fps, which is then clamped between 10 and 15.
	/// </summary>
	public float frameRateAccelerationFactor = 1;

	protected BoxCollider2D m_boxCollider;

	public GameObject playerToFollow;
	/// <summary>
	/// Speed magnitude only; the sign comes from m_FacingDirection.
	/// </summary>
	public float m_DesiredVelocity = 0;
	public int m_FacingDirection = 1;
	/// <summary>
	/// Starts true, and the chase logic is skipped until the rise animation ends or DontRise or
	/// StartMoving clears it.
	/// </summary>
	public bool rising = true;
	private bool moving = false;

    private PlayerManager playerManager;
    private int newplayerDirection = 0;



	public override void Awake()
	{
		// grab the needed components
		m_boxCollider = transform.FindChild("Collider").GetComponent<BoxCollider2D>();
		base.Awake();
        // Found by name; when it is missing, playerManager is null and no chase coroutine starts.
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
    }

	/// <summary>
	/// The chase cycle runs while the zombie is active; it waits out the rising and everything
	/// outside the match, and there is nobody to chase without a PlayerManager.
	/// </summary>
	void OnEnable()
	{
		if (playerManager != null)
		{
			StartCoroutine("cr_updateMoving");
		}
	}

	/// <summary>
	/// Kinematic mode makes FixedUpdate return at once during the rise; when the "Rising" clip
	/// completes, the handler switches to Idle and frees the zombie to move.
	/// </summary>
	public void rise(){
		rising = true;
		m_Kinematic = true;
		_animatedSprite.Play("Rising");
		_animatedSprite.AnimationCompleted += ((sprite,clip)=>{
			if(clip.name == "Rising"){
				m_Kinematic = false;
				_animatedSprite.Play("Idle");
				rising = false;
			}
		});
	}

    IEnumerator cr_updateMoving()
    {
        while (true)
        {
            // Outside a match, or while rising, the loop just waits one frame and checks again.
            if (!rising && playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
            {
                // If FixedUpdate cleared moving because the target was reached, the next pass
                // takes the else branch, so the rest phase is skipped and a new chase begins right
                // away.
                if (moving)
                {
                    float timeMoving = UnityEngine.Random.Range(2.0f, 6.0f);
                    moving = false; 
                    yield return new WaitForSeconds(timeMoving);
                }
                else
                {

                    float timeMoving = UnityEngine.Random.Range(2.0f, 5.0f);
                    moving = true;
                    playerToFollow = playerManager.getRandomLivingPlayer().gameObject;
                    yield return new WaitForSeconds(timeMoving);
                }
            }
            yield return 0;
        }
    }

    public override void FixedUpdate()
	{	// It's really needed to skip frames if not the behaviour is wrong
		// Kinematic mode skips the base physics update entirely, not just the chase.
		if(m_Kinematic) return;
		
		base.FixedUpdate();
        
        if (playerManager != null && playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME && !playerManager.paused && !rising) { 
			
            if (moving && playerToFollow != null)
            {
                // Only horizontal distance is used, so height differences do not affect steering.
                var dif = (playerToFollow.transform.position - transform.position).x;
                var lastFacingDirection = m_FacingDirection;
                m_FacingDirection = dif > 0 ? 1 : -1;
                _sprite.FlipX = m_FacingDirection == -1;
                if (lastFacingDirection != m_FacingDirection) {
                    // Turning around keeps a third of the speed, so 3 drops to 1.
                    m_DesiredVelocity = 0.33f*m_DesiredVelocity;
                }
                // Within one unit of the target the move phase ends early.
                if (Mathf.Abs(dif) < 1)
                {
                    moving = false;
                }
                // In FixedUpdate, Time.deltaTime is the fixed step; with an acceleration of 4 and
                // a step of 0.02, speed grows by 0.08 per step.
                m_DesiredVelocity = Mathf.Clamp(m_DesiredVelocity + _acceleration * Time.deltaTime, 0, _maxSpeed);
                _animatedSprite.Play("Running");
                // Speed 2 with a factor of 1 gives 2 fps, which the clamp raises to 10.
                _animatedSprite.ClipFps = Mathf.Clamp((m_DesiredVelocity*frameRateAccelerationFactor),10,15);
            }
            else
            {
                // Speed drops to zero at once when not chasing.
                m_DesiredVelocity = 0;
                _animatedSprite.Play("Idle");
                _animatedSprite.ClipFps = 0;
                
            }
            m_Velocity.x = m_FacingDirection * m_DesiredVelocity;
        }
	}

	public void DontRise(){
		m_Kinematic = false;
		_animatedSprite.Play("Idle");
		rising = false;
	}

    public bool isFollowable()
    {
        return true;
    }

	public override void ResetVelocity()
	{
		base.ResetVelocity();
		m_DesiredVelocity = 0;
	}
	
	protected override void initialize()
	{
		base.initialize();
		
		// Size is taken from the collider's world bounds, so it includes the object's scale.
		m_CollisionBoxCenter = m_boxCollider.offset;
		m_CollisionBoxSize = m_boxCollider.bounds.size;
		m_CollisionByPassedObjects.Add(m_boxCollider);
	}

    /// <summary>
    /// Skips the rise and starts the chase cycle. StartCoroutine runs the coroutine up to its first
    /// yield before moving is set here, so this line decides the flag FixedUpdate sees next.
    /// </summary>
    public void StartMoving() {
        m_Kinematic = false;
        playerToFollow = playerManager.getRandomLivingPlayer().gameObject;
        rising = false;
        ResetVelocity();
        StartCoroutine("cr_updateMoving");
        moving = true;
    }

    public void StopMoving() {
        // The coroutine was started by name, which is what allows it to be stopped by name here;
        // clearing moving makes FixedUpdate go idle.
        StopCoroutine("cr_updateMoving");
        moving = false;
    }

    //----------------------------------------------------------------
}
