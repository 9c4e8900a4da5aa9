/*
 * Gives a player a timed flamethrower super. startSuperPower finds the flamethrower child objects,
 * attaches a spark effect and a trail, and sets superLevel2Processing. While that flag is set,
 * Update lights the flames whenever the current animation is shootable, and puts them out when it
 * is not or the player is dying. Lighting the flames blocks normal shooting, saves skills and
 * applies a Speed change of -4. Putting them out reverts the saved skills and stops the sound.
 * stopSuperPower undoes all of this and clears the jetpack and jump blocks; processSuperLevel2Out
 * calls it once the base gauge drain ends.
 */
using UnityEngine;

public class SuperCesarHandler : SuperHandler
{
    GameObject m_flamethrower = null;
    ParticleSystem m_flames;
    Vector3 particleRotation;
    ParticleSystem m_default;
	private SkillsHandler skillsHandler ;
	private Coroutine m_coroutine ;
	private bool m_flameOn ;
    private PlayerSpriteHandler spriteHandler ;

    void Awake()
	{
		skillsHandler = GetComponent<SkillsHandler>() ;
        spriteHandler = GetComponent<PlayerSpriteHandler>();
    }

    public override void startSuperPower()
    {
        m_flamethrower = transform.FindChild("Sprite/Shotgun/FlameThrower").gameObject;
        m_flamethrower.GetComponentInChildren<FlameWeaponScript>().origin = GetComponent<PlayerControlScript>();
		superSpark = ((GameObject)Instantiate(superInvincibilitySparksPrefab, transform.position, Quaternion.identity)).transform ;
		superSpark.parent = transform ;
        playerSpriteHandler.showTrail();
        m_flames = m_flamethrower.transform.FindChild("ParticlesAttack").GetComponentInChildren<ParticleSystem>();
        m_default = m_flamethrower.transform.FindChild("ParticlesDefault").GetComponentInChildren<ParticleSystem>();
        // Saves the attack particles' starting local rotation so Update can restore it each frame
        // while the super runs.
        particleRotation = m_flames.transform.localEulerAngles;
        superLevel2Processing = true;
    }

    public override void stopSuperPower()
    {
        base.stopSuperPower();
        stopFlamethrower();
        playerControlScript.preventShooting = false;
        superLevel2Processing = false;
        if (m_flames != null)
            m_flames.Stop();
        if (m_default != null) 
            m_default.Stop();
        skillsHandler.revertSavedSkills();
        playerControlScript.preventJetpacking = false;
		playerControlScript.preventJumpingKey = false ;
        playerSpriteHandler.hideTrail();
        flash();
        if (superSpark && superSpark.gameObject)
            Destroy(superSpark.gameObject);
    }

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		return aDamage ;
	}

    public override void Update()
    {
        base.Update();
        if (superLevel2Processing)
        {
            // Reapplies the saved rotation every frame, undoing any change to the flames' local
            // rotation since the super started.
            m_flames.transform.localEulerAngles = particleRotation;
            // The m_flameOn check stops the flamethrower from restarting, and skills from being
            // re-saved, on every frame.
            if (!m_flameOn && spriteHandler.IsCurrentAnimationShootable())
                startFlamethrower();
        }
		if (m_flameOn)
		{
            if (!spriteHandler.IsCurrentAnimationShootable() || shootablePlayerScript.isDying())
            {
                if (m_flames != null)
                    m_flames.Stop();
                if (m_default != null)
                    m_default.Stop();
                stopFlamethrower();
            }
		}
    }

    private Vector3 calculatShotOrigin(Vector3 direction)
    {
        // Returns a point 4 units back along direction from the flamethrower; for example,
        // direction (1,0,0) gives its position minus (4,0,0).
        return m_flamethrower.transform.position - direction * 4;
    }

    protected override void processSuperLevel2Out()
    {
        base.processSuperLevel2Out();
        stopSuperPower();
    }

    void startFlamethrower()
    {
        m_flameOn = true;
		playerControlScript.preventShooting = true ;
        m_flames.Play();
        m_default.Stop();
        // Skills are saved before the Speed change, so revertSavedSkills in stopFlamethrower
        // returns the player to the values they had before the flames.
        skillsHandler.saveSkills();
        skillsHandler.powerUpToAmount(new string[] { "Speed" }, new float[] { -4f });
        soundManager.playIfStopped(2);
    }

    void stopFlamethrower()
    {
        skillsHandler.revertSavedSkills();
        soundManager.stop(2);
        m_flameOn = false;
    }
}
