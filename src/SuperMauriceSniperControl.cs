/*
 * Weapon behaviour for a sniper super power. It spawns an aim reticle parented to the main camera,
 * moves it with the owner's directional input, and fires up to maxShots shots. Each shot hits
 * every shootable inside a circle around the reticle. Update only acts in the IN_GAME state.
 * There, CPU mode first presses virtual keys through PlayerCPUControlScript, and the same input
 * reads then steer and fire as for a human. After the last shot, the owner's SuperMauriceHandler
 * is told to stop the power 0.5 s later. The reticle is destroyed in OnDestroy because it lives
 * under the camera, not under this object.
 */
using UnityEngine;
using System.Collections;

public class SuperMauriceSniperControl : WeaponScript
{	
	private Transform aimSprite;	
	
	public int maxShots = 3;	
	/// <summary>
	/// Despite its name, this is the velocity state that SmoothDamp updates through ref each frame.
	/// </summary>
	private Vector3 zeroVelocity = Vector3.zero;    
	
	private tk2dSprite aimSpriteSprite;
	private Vector3 aimTargetPosition = Vector3.zero;	
	private SpriteCameraFade camFade;	
	private ScrollingCameraShakingHandler cameraShakerManager;	
	private Transform mainCamera;	
	private int shotCount = 0;
	public float defaultShakeIntensity = 0.3f;
    public float shakeDecay = 0.01f;
	private tk2dClippedSprite bullets = null;

	/// <summary>
	/// Cleared on each shot and set again only when an action button is released, so holding the
	/// button fires once.
	/// </summary>
	private bool readyToFire = true;
	private float m_sniperRadius = 2.0f;

	//PlayerManager para revisar si se está moviendo alguien
	private PlayerManager m_playerManager;

	//Booleano para definir si el jugador es controlado por el CPU
	public bool m_modeCPU = false;
	private PlayerCPUControlScript m_cpu = null;

	/// <summary>
	/// Indexed by the CPU level; a shot is allowed only when a 0–100 roll exceeds the entry. Level
	/// 0 (50) shoots on about half of the eligible frames, and level 2 (20) on about four in five.
	/// </summary>
	public static float[] SNIPER_PROBABILITY = {50.0f, 30.0f, 20.0f};
	
	// Use this for initialization
	void Start ()
	{
		mainCamera = GameObject.Find("ScrollingManager").GetComponent<CameraScrollingScript>().mainCamera.transform;	
		// The reticle is placed 3 units nearer on z than this object, then reparented to the
		// camera below so it scrolls with the view.
		aimSprite = ((GameObject) Instantiate(Resources.Load("SniperAim"), new Vector3(transform.position.x, transform.position.y, transform.position.z - 3), Quaternion.identity)).transform;		
		bullets = aimSprite.FindChild("Bullets").GetComponent<tk2dClippedSprite>();
		aimSpriteSprite = aimSprite.GetComponent<tk2dSprite>();		
		aimSprite.parent = mainCamera;	
		aimSprite.localEulerAngles = Vector3.zero;	
		
		// Starting the target at the reticle's own position keeps it from drifting before any
		// input.
		aimTargetPosition = aimSprite.position;		
		// A label placed 60 units above the reticle and parented to it, so it follows the aim.
		Transform desc = ((GameObject) Instantiate(Resources.Load("Control_it"), aimSprite.position + Vector3.up * 60, Quaternion.identity)).transform;
		desc.parent = aimSprite;		
		desc.localEulerAngles = Vector3.zero;
		camFade = GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
		
		cameraShakerManager = GameObject.Find("ScrollingManager")?GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>():null;	//Determina si es multiplayer o mainScene

		m_playerManager = GameObject.Find ("SceneManager").GetComponent<PlayerManager> ();
		m_cpu = GetComponentInParent<PlayerCPUControlScript> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
		{
			//Check if player is CPU controlled
			if(m_modeCPU)
			{
				processCPU();
			}

			float leftKeyAmount = origin.leftKeyAmount();
			float rightKeyAmount = origin.rightKeyAmount();
			float upKeyAmount = origin.upKeyAmount();
			float downKeyAmount = origin.downKeyAmount();
			bool actionIsPressed = origin.action1IsPressed() || origin.action3IsPressed();

			if(!readyToFire)
			{
				if(origin.action1WasReleased() || origin.action3WasReleased())
				{
					readyToFire = true;
				}
			}
			
			// Each axis moves the target 8 units per frame scaled by its input amount; multiplying
			// by timeScale freezes aiming when time is paused.
			if(leftKeyAmount != 0)
				aimTargetPosition.x -= leftKeyAmount * 8f * Time.timeScale;
			if(rightKeyAmount != 0)
				aimTargetPosition.x += rightKeyAmount * 8f * Time.timeScale; 
			if(upKeyAmount != 0)
				aimTargetPosition.y += upKeyAmount * 8f * Time.timeScale;
			if(downKeyAmount != 0)
				aimTargetPosition.y -= downKeyAmount * 8f * Time.timeScale; 
			
			// Shooting waits while the player manager reports an animation in progress. It also
			// needs a fresh press and shots remaining.
			if(!m_playerManager.isAnimationInProgress() && readyToFire && actionIsPressed && shotCount < maxShots)
			{			
				readyToFire = false;
				fire();

				// The counter is incremented before the comparison, so with maxShots 3 the third
				// shot schedules endPower.
				if(++shotCount == maxShots)
					Invoke("endPower",0.5f);
				
				// Shrinks the bullet strip from the right as shots are used: after 1, 2 and 3 of 3
				// shots the visible fraction is about 0.67, 0.33 and 0.
				bullets.clipTopRight = new Vector2(1f - (float)shotCount/(float)maxShots, 1);
			}

			if(aimTargetPosition != aimSprite.position)
				aimSprite.position = Vector3.SmoothDamp(aimSprite.position, aimTargetPosition, ref zeroVelocity, 0.15f);					
			origin.PlayAnimation("Talking",false);
		}
	}

	void endPower ()
	{
		GetComponent<SuperMauriceHandler>().stopSuperPower();
	}

	void fire ()
	{	
		soundManager.play(0);
		camFade.SetScreenOverlayColor(Color.white);
		// Sets a white overlay, then fades it to transparent white over 0.1 s as a muzzle flash.
		camFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.1f);		
		cameraShakerManager.shake(0.3f, 0.04f, false); 
		
		Collider2D[] colliders = Physics2D.OverlapCircleAll(aimSprite.position, m_sniperRadius);
		if(colliders != null){
			foreach (Collider2D cillolider in colliders) {
				ShootableScript shootable = cillolider.gameObject.GetComponentInParent<ShootableScript>();
				if (shootable) {

					// Player targets, including subclasses of ShootablePlayerScript, get the
					// special hit call with two extra flags.
					if(shootable.GetType() == typeof(ShootablePlayerScript) || shootable.GetType().IsSubclassOf(typeof(ShootablePlayerScript)))
					{
						// Players that have a SuperMauriceHandler, and the shooter's own player,
						// skip the special hit and fall through to the generic hit below.
						if(shootable.GetComponent<SuperMauriceHandler>() == null && shootable.GetComponent<PlayerControlScript>() != origin)
						{
							((ShootablePlayerScript)shootable).hit(this, transform.position, aimSprite.position, false, true);					

							// A kill is counted for progression only outside demo mode and only
							// when the shooter is the main player.
							if(!PermanentGameProperties.instance.m_demo && origin.IsMainPlayer())
							{
								ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALMAURICESUPERKILLED,1);
							}
							// Skips the generic hit so a counted player is not hit twice.
							continue;
						}
					}
					shootable.hit (this, transform.position, aimSprite.position);
				}
			}
		}
	}
	
	/// <summary>
	/// Shots do the same damage, last the same time and push with no force, whatever the impact
	/// position.
	/// </summary>
	public override int getDamage (Vector3 aPosition)
	{
		return 100;
	}
	
	public override float getShotDuration (Vector3 aPosition)
	{
		return 0.1f;
	}
	
	public override Vector3 getImpactForce (Rigidbody2D aBody, Vector3 aPosition)
	{
		return Vector3.zero;
	}	
	
	void OnDestroy(){		
		CancelInvoke("blink");
		// The reticle is a child of the camera, so it would outlive this object unless destroyed
		// here.
		if(aimSprite != null)
		Destroy (aimSprite.gameObject);		
	}
	
	public void InitializeFadeTime(float aTime)
	{
		// Starts the reticle blink after aTime seconds; OnDestroy cancels it if it has not run
		// yet.
		Invoke ("blink", aTime);		
	}
	
	void blink ()
	{
		StartCoroutine (cr_blink());		
	}
	
	IEnumerator cr_blink ()
	{
		// Loops until this behaviour is destroyed, switching the reticle between hidden and white
		// every quarter second.
		while(true)
		{
			aimSpriteSprite.color = Color.clear;
			yield return new WaitForSeconds(1.0f/4.0f);
			aimSpriteSprite.color = Color.white;
			yield return new WaitForSeconds(1.0f/4.0f);	
		}
	}
	//CPU processes
	void processCPU()
	{
		if(m_cpu.m_target != null)
		{
			// Horizontal aim uses an 8-unit dead zone around the target's position.
			if(m_cpu.m_target.position.x > aimTargetPosition.x + 8.0f)
			{
				m_cpu.PressRight();
			}
			else if(m_cpu.m_target.position.x < aimTargetPosition.x - 8.0f)
			{
				m_cpu.PressLeft();
			}
			else 
			{
				// Once within that zone, a 2-unit dead zone around m_targetLookingAt refines the
				// aim; without it both keys are released.
				if(m_cpu.m_targetLookingAt != null)
				{
					if(m_cpu.m_targetLookingAt.position.x > aimTargetPosition.x + 2.0f)
					{
						m_cpu.PressRight();
					}
					else if(m_cpu.m_targetLookingAt.position.x < aimTargetPosition.x - 2.0f)
					{
						m_cpu.PressLeft();
					}
					else
					{
						m_cpu.ReleaseKey(CPUAction.Left);
						m_cpu.ReleaseKey(CPUAction.Right);
					}
				}
				else
				{
					m_cpu.ReleaseKey(CPUAction.Left);
					m_cpu.ReleaseKey(CPUAction.Right);
				}


			}

			// Vertical aim uses only the 8-unit zone around the target.
			if(m_cpu.m_target.position.y > aimTargetPosition.y + 8.0f)
			{
				m_cpu.PressUp();
			}
			else if(m_cpu.m_target.position.y < aimTargetPosition.y - 8.0f )
			{
				m_cpu.PressDown();
			}
			else
			{
				m_cpu.ReleaseKey(CPUAction.Up);
				m_cpu.ReleaseKey(CPUAction.Down);
			}

			//Allow shooting only if target is within some range
			if(Vector3.Distance(m_cpu.m_target.position,aimTargetPosition)<8.0f && Vector3.Distance(m_cpu.m_target.position,transform.position)>16.0f && Random.Range(0.0f, 100.0f) > SNIPER_PROBABILITY[(int)m_cpu.m_level])
			{
				// Holds Action3 for 0.2 s, which Update reads through action3IsPressed as a normal
				// shot.
				m_cpu.PressKey(CPUAction.Action3,0.2f);
			}
		}
	}
}
