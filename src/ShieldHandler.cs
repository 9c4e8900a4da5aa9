/*
 * Runs a player's shield each frame. While the match is in game, not paused and shielding is
 * allowed, a reactive player who is not already shielding or cooling down can raise the shield
 * with action2 if the shield flag is set. Raising it spawns a pooled "Bubble" and restarts the
 * super particles. Releasing action2 lowers it unless the super is on. stopShielding either starts
 * a short cooldown that ends once the particles have faded, or breaks the shield at once without a
 * cooldown. A block within 0.225 s of raising the shield counts as perfect.
 */
using UnityEngine;
using System.Collections;

public class ShieldHandler : MonoBehaviour {

    protected PlayerControlScript playerControlScript;
    protected ShootablePlayerScript shootablePlayerScript;
    protected PlayerManagerGeneric playerManager;

    public bool isShielding;
    public bool shieldCooldown;
    private BubbleGrowScript bubble;

    public bool preventShielding;

    private float startTimeShielding;

    private ParticleSystem superParticles;
    private float superSpeedParticles;

    private float emissionRateParticles;
    /// <summary>
    /// MinMaxCurve is a struct, so every change to rate must be written back through emission.rate
    /// before it takes effect.
    /// </summary>
    private ParticleSystem.MinMaxCurve rate;
    private ParticleSystem.EmissionModule emission;

    private SuperHandler superHandler;

    private bool oldreactive;

    void Start()
    {
    	playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManagerGeneric>();
        playerControlScript = GetComponent<PlayerControlScript>();
        shootablePlayerScript = GetComponent<ShootablePlayerScript>();
        superHandler = GetComponent<SuperHandler>();

        superParticles = transform.FindChild("SuperParticle").GetComponent<ParticleSystem>();
        // The start speed and emission rate are saved here so they can be restored after
        // BlockPerfectFeedback changes them.
        superSpeedParticles = superParticles.startSpeed;

        emission = superParticles.emission;
        rate = emission.rate;
        emissionRateParticles = rate.constantMax;
    }

    public bool IsBlockPerfect()
    {
    	return isShielding && Time.time - startTimeShielding <= 0.225f; 
    }

    void Update () 
    {
    	if (playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME && !playerManager.paused
        	&& !preventShielding)
    	{
	    	bool reactive = playerControlScript.isReactive();
	        if (reactive && !isShielding && !shieldCooldown)
            {
                // A leftover bubble blocks a new shield only while it is still active in the
                // hierarchy and still destroying.
                if (bubble == null || !bubble.gameObject.activeInHierarchy || !bubble.m_Destroying)
                {
                    //hit when reactive in boost
					if (PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_CANSHIELD))
                    {
                        // The second test lets a button that is already held raise the shield on
                        // the first frame the player becomes reactive again.
                        if (playerControlScript.action2WasPressed() || (!oldreactive && playerControlScript.action2IsPressed()))
                        {
                            startTimeShielding = Time.time;

                            isShielding = true;

                            bubble = PoolManager.instance.InstantiatePooled("Bubble",  
                                        playerControlScript._collider.bounds.center + Vector3.back * 0.45f,
                                        Quaternion.identity, transform).GetComponent<BubbleGrowScript>();
                            superParticles.startSpeed = superSpeedParticles;
                            rate.constantMax = emissionRateParticles;
                            emission.rate = rate;
                            superParticles.Play();
                        }
                    }
                }
            }

            // oldreactive is updated only while the match is running and shielding is allowed, so
            // its edge test compares against the last such frame.
            oldreactive = reactive;
        }

        if (isShielding && !superHandler.isSuperOn() && playerControlScript.action2WasReleased())
        {
        	stopShielding();
        }
	}

	public void stopShielding(bool a_break = false)
    {
        isShielding = false;
        if (!a_break)
        {
            shieldCooldown = true;
            // The cooldown is stopped by name and then started again, so a new stop restarts the
            // timer instead of running two cooldowns.
            StopCoroutine("cr_cooldown");
            StartCoroutine("cr_cooldown");
        }
        else
        {
            shieldCooldown = false;
            StopCoroutine("cr_cooldown");
            // A break skips the cooldown, so the particles are stopped here; the cooldown would
            // otherwise stop them.
            superParticles.Stop();
        }

        if (bubble != null)
        {
			if (a_break)
			{
				bubble.Break();
			}
			else
			{
				bubble.Shutdown();
			}
        }
    }

	IEnumerator cr_cooldown()
    {
        float startTime = Time.time;
        WaitForEndOfFrame m_wait = new WaitForEndOfFrame();
        while (Time.time - startTime < 0.05f)
        {
            yield return m_wait;
        }

        superParticles.Stop();
        // The cooldown lasts at least 0.05 s and then lasts until 2 or fewer particles are alive,
        // so its length follows the particle fade-out.
        while (superParticles.particleCount > 2)
        {
            yield return m_wait;
        }

        shieldCooldown = false;
    }

    public void BlockPerfectFeedback()
    {
    	superParticles.Stop();
    	// A negative speed, -1.5 times the normal speed, pulls the 100 burst particles inward.
    	// After 0.25 s the normal speed and rate come back, and the particles resume only if the
    	// shield is still up.
    	superParticles.startSpeed = superSpeedParticles * (-1.5f);
    	rate.constantMax = emissionRateParticles;
    	emission.rate = rate;
    	superParticles.Emit(100);

    	LeanTween.delayedCall(0.25f, () => {
            superParticles.startSpeed = superSpeedParticles;
            rate.constantMax = emissionRateParticles;
            emission.rate = rate;
            if (isShielding)
            { 
                superParticles.Play();
            }
        });

    	bubble.SetColor(Color.white);
    }
}
