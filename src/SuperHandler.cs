/*
 * Base component for a player's supers, driven by trigger input each frame. Update launches the
 * level 2 super when both triggers are held with a full gauge. It treats either trigger being held
 * as charging. It fires a counter when the second action is pressed while the player is charging,
 * is being shot and has at least 50 gauge. Level 2 plays a super animation through PlayerManager,
 * with startSuperPower as its callback, and drains the gauge over superInvincibilityTime in a
 * coroutine that calls processSuperLevel2Out once the gauge is empty. The counter freezes the
 * player and plays a Counter clip; that clip's frame events slow time, explode and unfreeze, and
 * its completion restores the time scale.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class SuperHandler : MonoBehaviour
{
	public delegate void SuperEvent() ;
	private Transform shotgunSuperTransform;
	protected ParticleSystem superParticles;
	private float superSpeedParticles;
	private BubbleGrowScript bubble;

	protected PlayerControlScript playerControlScript;
	protected ShootablePlayerScript shootablePlayerScript;
	private bool super;
	[HideInInspector]
	public bool superCharging;
    private float startTimeSuperCharge;
    private int levelReached;
	protected PlayerSpriteHandler playerSpriteHandler;
	protected PlayerManager playerManager;
	protected SoundManager soundManager ;
	protected Transform superSpark ;
	private ParticleSystem.EmissionModule emission ;
	/// <summary>
	/// MinMaxCurve is a struct, so changes to rate reach the particle system only when assigned
	/// back through emission.rate.
	/// </summary>
	private ParticleSystem.MinMaxCurve rate ;
	private float emissionRateParticles ;
	protected bool superLevel2Processing ;
    protected bool isCounterPreping = false;
    protected int directionCounter = 0;
	[HideInInspector]
	public bool preventUsingSuper ;
	[HideInInspector]
	public bool preventUsingSuperShot ;
	[HideInInspector]
	public bool preventUsingSuperCounter ;
	[HideInInspector]
	public bool preventUsingSuperAttack ;
	[HideInInspector]
	public SuperEvent onSuperLevel1Processed = null ;
	[HideInInspector]
	public SuperEvent onSuperCounter = null ;
    protected static float SUPER_CHARGE_TIME1 = 1;
    protected static float SUPER_CHARGE_TIME2 = 2;

    private SpriteCameraFade fade;
    protected GameObject superInvincibilitySparksPrefab;
    public float superInvincibilityTime = 15;
	protected Coroutine spendSuper;
    private UnityEngine.Object haloCounterPrefab;
    private ShieldHandler shieldHandler;

    public abstract void startSuperPower();

    public abstract int processHitOnSuperLevel2(int aDamage, WeaponScript aSource);

    public bool isCharging()
	{
		return superCharging ;
	}

	public int getLevelReached()
	{
		return levelReached ;
	}

	public bool isSuperOn()
	{
		return super ;
	}

	public bool isSuperLevel2Processing()
	{
		return superLevel2Processing ;
	}

	protected virtual void Start()
	{
        fade= GameObject.Find("FadePixelFlash").GetComponent<SpriteCameraFade>();
        superInvincibilitySparksPrefab = Resources.Load<GameObject>("SuperInvincibilitySparks");
        superParticles = transform.FindChild("SuperParticle").GetComponent<ParticleSystem>();
		playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>() ;
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>() ;
		playerControlScript = GetComponent<PlayerControlScript>() ;
        shieldHandler = GetComponent<ShieldHandler>();
        shootablePlayerScript = GetComponent<ShootablePlayerScript>() ;
        playerSpriteHandler = gameObject.GetComponent<PlayerSpriteHandler>();
		shotgunSuperTransform = transform.FindChild("Sprite/Shotgun/Sprite/Super");
        // The Counter clip's frame events and its completion, received through these callbacks,
        // drive the rest of the counter sequence.
        playerControlScript._animatedSprite.AnimationEventTriggered += AnimationEventHandler;
        playerControlScript._animatedSprite.AnimationCompleted += AnimationCompletedHandler;
        // The base speed and emission rate are captured once, so later effects scale from the
        // original values rather than compounding.
        superSpeedParticles = superParticles.startSpeed;
		emission = superParticles.emission ;
		rate = emission.rate ;
		emissionRateParticles = rate.constantMax ;
        haloCounterPrefab = Resources.Load("HaloCounter");
    }
    protected void flash()
    {
        fade.SetScreenOverlayColor(Color.white);
        fade.StartFade(new Color(1, 1, 1, 0), 0.1f);
    }

    private void processCounter()
    {
        super = true;
		shootablePlayerScript.cancelHit () ;
		// The counter effect runs particles at 2.5 times the base speed and six times the base
		// emission.
		superParticles.startSpeed = 2.5f * superSpeedParticles;
		rate.constantMax = 6 * emissionRateParticles;
		emission.rate = rate; 
        superParticles.Stop();
        shieldHandler.stopShielding(true);
		superParticles.Play();
        playerControlScript.freeze();
        playerControlScript.PlayAnimation("Counter", false);
        // The counter costs 50 gauge, the same amount Update requires before calling
        // processCounter.
        playerControlScript.superGaugeManager.spendGauge(50f);
        GameObject counterClone = (GameObject)Instantiate(haloCounterPrefab, transform.position + Vector3.forward * 0.01f, Quaternion.identity);
        counterClone.transform.parent = transform;
		// Only counted for the main player outside demo mode.
		if (!PermanentGameProperties.instance.m_demo && playerControlScript.IsMainPlayer ())
			ProgressionManager.instance.UpdateVariable (ConstantDefs.VAR_TOTALCOUNTERLAUNCHED, 1) ;
    }

    public virtual void Update()
    {
		if (playerManager.getCurrentState () == ConstantDefs._MATCH_MAKING_STATES.IN_GAME
            && !playerManager.paused
            && !shootablePlayerScript.isDying() 
            && !shootablePlayerScript.isDead() 
            && !playerControlScript.preventControlHandling
            && !preventUsingSuper) {
			// spendSuper is null only when no level 2 drain is running, so a super cannot be
			// relaunched while one drains.
			if(spendSuper==null && !preventUsingSuperAttack && !playerManager.isAnimationInProgress () && !shootablePlayerScript.isShot () &&  playerControlScript.superGaugeManager.isFull () && playerControlScript.rightTriggerIsPressed () && playerControlScript.leftTriggerIsPressed ()) {
				processSuperLevel2 () ;
			}
			superCharging = playerControlScript.leftTriggerIsPressed () || playerControlScript.rightTriggerIsPressed () ;

            if (playerControlScript.action2WasPressed() && superCharging && shootablePlayerScript.isShot() && playerControlScript.superGaugeManager.gauge_current >= 50f && !preventUsingSuperCounter)
            {
                processCounter();
				if (onSuperCounter != null)
					onSuperCounter () ;
			}
		}
    }

    public bool canSuperShoot()
    {
        // A level 1 shot needs charging and at least 25 gauge, the amount that spendSuperLevel1
        // deducts.
        return superCharging && playerControlScript.superGaugeManager.gauge_current >= 25f;
    }

	public void spendSuperLevel1()
	{
		levelReached = 0 ;
		playerControlScript.superGaugeManager.spendGauge(25f) ;
		ParticleSystem[] tabChildren = shotgunSuperTransform.GetComponentsInChildren<ParticleSystem>();
		if (tabChildren != null && tabChildren.Length > 0)
		{
			for (int i = 0; i < tabChildren.Length; i++)
			{
				Destroy(tabChildren[i].gameObject);
			}
		}
		if (onSuperLevel1Processed != null)
			onSuperLevel1Processed () ;
	}

	public void Super1Particles()
	{
		PoolManager.instance.InstantiatePooled("Pop", shotgunSuperTransform.position, Quaternion.identity, transform);
		// A negative start speed sends particles backward along their emission direction; after
		// Stop, Emit releases a single burst of 20.
		superParticles.startSpeed = -1.5f * superSpeedParticles;
		rate.constantMax = 6 * emissionRateParticles;
		emission.rate = rate;
		superParticles.Stop();
		superParticles.Emit(20);
	}

    private void processSuperLevel2()
    {
        soundManager.stop(12);
        superCharging = false;
		superParticles.Stop();
		spendSuperLevel2 () ;
        playerSpriteHandler.stopBlinkWhite();
		levelReached = 0 ;
		// startSuperPower is passed to launchSuperAnimation as the callback, not called directly
		// here.
		playerManager.launchSuperAnimation(playerControlScript.getPlayerNumber(), () =>
        {
            startSuperPower();
        });
    }

    private void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        int _event = clip.GetFrame(frameNum).eventInt;
        switch(_event)
        {
            case 32:
                // Slows time to 30% of the speed manager's current scale;
                // AnimationCompletedHandler restores the full scale when the Counter clip ends.
                Time.timeScale = playerManager.speedManager.currentTimeScale * 0.3f;
                break;
            case 33:
                superParticles.Stop();
                GameObject videoClone = PoolManager.instance.InstantiatePooled("ExplosionCounter", transform.position, Quaternion.identity, null);
                videoClone.GetComponentInChildren<ExplosiveWeaponScript>().origin = playerControlScript;
                ExplosionScript explosion = videoClone.GetComponent<ExplosionScript>();
                explosion.reduceExplosionFactor(1.5f);
                explosion.explode(playerControlScript._collider);
                break;
            case 34:
                playerControlScript.unfreeze();
                // Ends the counter freeze and grants 2 seconds of invincibility.
                shootablePlayerScript.LaunchInvincibilityAfterHit(2.0f);
                break;
        }
    }

    private void AnimationCompletedHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // Only the Counter clip resets state here; other clips complete with no effect.
        if (clip.name == "Counter")
        {
            super = false;
            Time.timeScale = playerManager.speedManager.currentTimeScale;
            playerControlScript.PlayAnimation("Idle", false);
			playerManager.releaseFocus();
        }
    }
	public void reset()
	{
		if (shotgunSuperTransform != null)
		{
			ParticleSystem tmp = shotgunSuperTransform.GetComponentInChildren<ParticleSystem>();
			if (tmp)
				Destroy(tmp.gameObject);
		}
	}
	public virtual void stopSuperPower()
	{
		// If the drain is still running when the super is stopped, the coroutine is halted and the
		// remaining gauge is emptied at once.
		if (spendSuper != null) {
			StopCoroutine (spendSuper);
			spendSuper = null;
			playerControlScript.superGaugeManager.spendGauge (playerControlScript.superGaugeManager.gauge_current);
		}
	}

	protected void spendSuperLevel2()
	{
		spendSuper = StartCoroutine (cr_spendSuperLevel2(superInvincibilityTime)) ;
	}

	protected IEnumerator cr_spendSuperLevel2(float time){
		// Drains gauge_max over time seconds; if gauge_max were 100, the default 15 s gives about
		// 6.67 per second. A time of 0 uses float.MaxValue to empty the gauge in one frame.
		float speed = time==0?float.MaxValue:playerControlScript.superGaugeManager.gauge_max / time;
		while (!playerControlScript.superGaugeManager.isEmpty ()) {
			playerControlScript.superGaugeManager.spendGauge (speed*Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		// Reached only once the gauge is empty; subclasses override processSuperLevel2Out to end
		// their effects.
		processSuperLevel2Out ();
		spendSuper = null;
	}

	protected virtual void processSuperLevel2Out(){}

	public bool IsSuperLevel2InCourse(){
		// True from spendSuperLevel2 until the drain finishes or stopSuperPower halts it.
		return spendSuper!=null;
	}
}
