/*
 * Drives a player character with no human input: random timers stand in for the run, jump and
 * shoot buttons, and the physics step turns them into movement. Awake caches the body, the sprites
 * and the other player components. Start schedules simulateUserAction, which reschedules itself
 * every 1–3 s and either starts short coroutines that hold sim_jump or sim_shoot or flips sim_run.
 * FixedUpdate reads those flags to set horizontal speed, jump, jetpack and fire the shotgun. The
 * collision callbacks keep onground current, and the jump and jetpack branches depend on it.
 */
using UnityEngine;
using System.Collections;

public class PlayerAutomatedScript : MonoBehaviour {

    public float dampTime = 0.15f;
    public float boxScrollingX = 6f;

	public tk2dSpriteAnimator _animatedSprite;
    tk2dSprite _sprite;			
	[HideInInspector] public Collider _collider;
    public float frameRateAccelerationFactor = 1f;

	/// <summary>
	/// Tuning values for FixedUpdate: _acceleration is added per second while running; _braking (on
	/// ground) and _air_braking (airborne) are fractions of the current speed removed per second;
	/// _maxSpeed caps the speed.
	/// </summary>
	public float _acceleration, _braking, _air_braking, _maxSpeed;
	
    public float soundDelay;
    private tk2dSpriteAnimator shotgunSprite;
    public Light jetpackLight;						//Jetpack light that is turned on / off when flying / not flying
    public ParticleSystem jetpackSmoke;    //  The jetpack smoke effect
    public int jetpackSmokeFrameRate;             //  The jetpack smoke effect will emit one particle when the frame count reaches this
    private ShotgunFiringScript shotgunFiringScript;

    private PlayerKeyDef keyDef;
    private int playerNumber;
    /// <summary>
    /// Always 1 or -1; it signs the horizontal velocity and flips the sprite when -1.
    /// </summary>
    private int playerDirection = 1;
    
    /// <summary>
    /// Lets a shot happen once per sim_shoot pulse: it is cleared on firing and set again only
    /// after sim_shoot drops back to false.
    /// </summary>
    private bool readyToFire = true;
    
    [HideInInspector] public Rigidbody body;
    private Vector3 velocity = Vector3.zero;
    public float currentSpeed = 0;
    private bool jumping = false;
    private bool jetpacking = false;
    [HideInInspector] public bool onground = false;
    private int againstWall = 0; // 1=right, -1=left
    private SoundManager soundManager;
    public float jetpackForce = 0.15f;
    /// <summary>
    /// Counts fixed steps while jetpacking; with jetpackSmokeFrameRate 3, one smoke particle is
    /// emitted every third step.
    /// </summary>
    private int jetpackSmokeCounter = 0;
    private ShootablePlayerScript shootablePlayerScript;
    public bool isSuperOn;
    SuperHandler superHandler;

    /// <summary>
    /// Virtual button states written by the simulation timers and coroutines and read in
    /// FixedUpdate.
    /// </summary>
    bool sim_run;
    bool sim_jump;
    bool sim_shoot;

    private ItemObject itemObject;
    public ItemView playerItemView;
    
    public void setKeyDef(PlayerKeyDef aKeyDef) { keyDef = aKeyDef; }

    public PlayerKeyDef getKeyDef() { return (keyDef); }

    public void setPlayerNumber(int number){ playerNumber = number; }
    public int getPlayerNumber() { return (playerNumber); }

    public int getPlayerDirection() { return (playerDirection); }
    public void setPlayerDirection(int direction) { playerDirection = direction; }

    public void playPlayerAnimation(string animation) { _animatedSprite.Play (animation); }

    /// <summary>
    /// Nothing happens while the shotgun clip is still playing, so a shot can't restart its own
    /// animation. For "Fire", super level 1 plays the clip at 30 fps and spends that super level;
    /// otherwise it plays at 10 fps. Both cases set the firing script's count to 1.
    /// </summary>
    public void playShotgunAnimation(string animation){
        if (!shotgunSprite.Playing) {
            if (animation == "Fire") {
                if (superHandler.getLevelReached() == 1) {
                    shotgunSprite.GetClipByName(animation).fps = 30.0f;
                    shotgunFiringScript.count = 1;
                    superHandler.spendSuperLevel1();
                }
                else{
                    shotgunFiringScript.count = 1;
                    shotgunSprite.GetClipByName(animation).fps = 10.0f;
                }
            }
            shotgunSprite.Play (animation);
        }
    }

    /// <summary>
    /// Turns the body's signed velocity into a speed along the facing direction: facing left (-1)
    /// with velocity.x -5 gives 5.
    /// </summary>
    public void matchCurrentSpeedToBody(){  currentSpeed = body.velocity.x * playerDirection; }

    public bool isDead(){ return (shootablePlayerScript.isDead()); }
    
    /// <summary>
    /// Needs the "PlayerSprite" child, its "Shotgun/ShotgunSprite" descendant and a scene object
    /// named "SoundManager"; any missing one fails here.
    /// </summary>
    void initializePrivateFields() {
		shootablePlayerScript = GetComponent<ShootablePlayerScript>();
        superHandler = GetComponent<SuperHandler>();
        body = GetComponent<Rigidbody>();
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        _sprite = transform.FindChild("PlayerSprite").GetComponent<tk2dSprite>();
        _animatedSprite = transform.FindChild("PlayerSprite").GetComponent<tk2dSpriteAnimator>();
        _collider = transform.FindChild("PlayerSprite").GetComponent<Collider>();
        shotgunSprite = transform.FindChild("PlayerSprite/Shotgun/ShotgunSprite").GetComponent<tk2dSpriteAnimator>();
        shotgunFiringScript = shotgunSprite.GetComponent<ShotgunFiringScript>();
    }
    
    void Awake() { 
        initializePrivateFields();
    }
	
	void Start () {
        playPlayerAnimation("Idle");
        jumping = false;
        jetpacking = false;
        againstWall = 0;
        onground = false;

        // Starts the self-rescheduling action loop after a random delay of 1 to 3 seconds.
        Invoke("simulateUserAction", Random.Range(1f,3f));
    }

	void Update () {
	}

    /// <summary>
    /// Holds the shoot flag for 0.3 s; FixedUpdate turns that into one shot.
    /// </summary>
    IEnumerator simulateShoot(){
        sim_shoot = true;
        yield return new WaitForSeconds(0.3f);
        sim_shoot = false;
    }
    /// <summary>
    /// A 0.1 s tap makes a ground jump. About half the time (a roll above 500 out of 0–999), a
    /// second 1 s hold follows 0.4 s later. By then the release has cleared jumping, so the hold
    /// runs the jetpack.
    /// </summary>
    IEnumerator simulateJump(){
        sim_jump = true;
        yield return new WaitForSeconds(0.1f);
        sim_jump = false;
        if(Random.Range(0,1000) > 500)
        {
            yield return new WaitForSeconds(0.4f);
            sim_jump = true;
            yield return new WaitForSeconds(1f);
            sim_jump = false;
        }
    }
    /// <summary>
    /// Integer rolls over 0–999 give about 33% to shoot (above 666), 20% to jump (above 800) and
    /// 35% to toggle running (above 650). The three rolls are independent, so several can happen at
    /// once.
    /// </summary>
    void simulateUserAction(){
        bool shoot = (Random.Range(0,1000) > 666);
        bool jump = (Random.Range(0,1000) > 800);
        bool toggle = (Random.Range(0,1000) > 650);

        if(shoot)
            StartCoroutine( simulateShoot());
        if(jump)
            StartCoroutine( simulateJump());
        if(toggle)
            sim_run = !sim_run;
        Invoke("simulateUserAction", Random.Range(1f,3f));
    }
    
	void FixedUpdate () {
        _sprite.FlipX = (playerDirection == -1);

        if (sim_run)
        {
            // Running adds _acceleration per second. When pushing into a wall, the cap drops to
            // 30% of _maxSpeed (e.g. 10 becomes 3).
            currentSpeed = Mathf.Clamp(currentSpeed + _acceleration * Time.fixedDeltaTime, 
                        0,
                        againstWall == playerDirection ? _maxSpeed * 0.3f : _maxSpeed);
            
            if (onground)
            {
                playPlayerAnimation("Running");
                // Animation speed follows the run speed but stays between 14 and 24 fps.
                _animatedSprite.ClipFps = Mathf.Clamp(currentSpeed * frameRateAccelerationFactor, 14, 24);
            }
        }
        else
        {
			if (!jetpacking)
			{
				playPlayerAnimation("Idle");
                _animatedSprite.ClipFps= 0.0f;
			}
            // Braking takes off a share of the current speed, so it slows down smoothly. With
            // _braking 5 and a 0.02 s step, the speed is multiplied by 0.9 each step. Max keeps
            // the speed from going negative when that share is over 1.
            currentSpeed = Mathf.Max (0, currentSpeed - (onground ? _braking : _air_braking) * currentSpeed * Time.fixedDeltaTime);
        }

        // Horizontal velocity is zeroed while facing a wall the player touches. The vertical part
        // is kept from the body so gravity and jump impulses are not lost.
        velocity.x = againstWall == playerDirection ? 0 : currentSpeed * playerDirection;
		
		//Save velocity.y
		velocity.y = body.velocity.y;
		//Update the velocity
		body.velocity = velocity;

        // Releasing the jump flag ends the jump state, and the jetpack below, so the next press
        // can be read fresh.
        if (jumping && !sim_jump)
        {
            jumping = false;
        }

        if (jetpacking && !sim_jump)
        {
            stopJetpack();
        }

        //Handle simulated jumping
        if(sim_jump)
        {
            //If JUMP pressed
            if(onground)
            {
                if(!jumping && !jetpacking)
                {
                    onground = false;
                    jumping = true;
                    // One upward impulse per ground jump. onground is cleared at once so the next
                    // step goes to the jetpack branch and not to a second impulse.
                    body.AddForce(new Vector3(0,10,0), ForceMode.Impulse);
                    playPlayerAnimation("Jumping_asc");
                }
            }
            //If FLY pressed
            else
            {
                if(!jumping)
                {
                    // The jetpack branch runs on every fixed step that the airborne hold lasts. It
                    // lights the jetpack, meters the smoke and adds jetpackForce of upward
                    // velocity each step.
                    if(jetpackLight){jetpackLight.enabled = true;}
                    // Emit the smoke!
                    if(jetpackSmoke){
                        // Only emit for the required number of frames
                        if(++jetpackSmokeCounter == jetpackSmokeFrameRate){
                            jetpackSmokeCounter = 0;
                            jetpackSmoke.Emit(1);
                        }
                    }
                    onground = false;
                    jetpacking = true;
                    body.AddForce(new Vector3(0,jetpackForce,0), ForceMode.VelocityChange);
                    playPlayerAnimation("Jetpacking");
                    _animatedSprite.ClipFps = 0;
                }
            }
        }

        // Re-arms the shotgun once the shoot pulse has ended.
        if (!readyToFire && !sim_shoot) { 
            readyToFire = true; 
        }
		
        if (readyToFire && sim_shoot) { 
            readyToFire = false; 
            playShotgunAnimation("Fire");
        }

		//If in the air
		if(!onground && !jetpacking){
			
            // Picks the airborne animation by the sign of vertical velocity: falling plays the
            // descending clip, anything else plays the ascending one.
            if ( body.velocity.y < 0 ) 
				playPlayerAnimation("Jumping_dsc");
				
			else 
				playPlayerAnimation("Jumping_asc");
		}
	}

    public void onSuperFull()
    {
        isSuperOn = true;
    }
    
    public void onSuperSpent()
    {
        isSuperOn = false;
    }
    
    public void onJetpackEmpty(){
		
		stopJetpack();
	}
	
	/// <summary>
	/// Turns off the jetpack light and smoke if they are assigned, clears the flag and stops the
	/// jetpack sound channel. FixedUpdate calls it on release, and onJetpackEmpty calls it as well.
	/// </summary>
	public void stopJetpack(){
		
		if(jetpackLight){
             jetpackLight.enabled = false;
        }
        if(jetpackSmoke){
            jetpackSmoke.Stop();
        }
		jetpacking = false;
        soundManager.stop(2);
	}
  
	/// <summary>
	/// Only contacts with "Breakable" objects whose first contact normal rounds to straight up
	/// count as landing. Landing resets jumping and the wall side.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		//Check colliding objects
		if(collision.gameObject.CompareTag("Breakable")){ //If colliding with terrain
            // For the Y axis, only the ground (1) counts; the ceiling (-1) does not.
            if(Mathf.RoundToInt(Vector3.Dot(collision.contacts[0].normal, Vector3.up))==1){
				jumping = false;
				againstWall = 0;
				onground = true;
			}
        }
	}
	
	/// <summary>
	/// Leaving a "Breakable" contact clears onground when its normal was vertical (floor or
	/// ceiling). Side contacts, which round to 0, are ignored.
	/// </summary>
	void OnCollisionExit(Collision collision) {
		if(collision.gameObject.CompareTag("Breakable")){  //If colliding with terrain
			if(collision.contacts.Length > 0 && Mathf.RoundToInt(Vector3.Dot(collision.contacts[0].normal, Vector3.up))!=0){
				if(onground){
					onground = false;
				}
			}
		}
	}
}
