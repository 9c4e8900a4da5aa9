/*
 * Gives a timed invincibility super. startSuperPower turns on invincibility, white blinking, a
 * trail and a spark effect, blocks shielding and saves skills. stopSuperPower reverses each of
 * these, and processSuperLevel2Out calls it when the base gauge drain ends.
 */
using UnityEngine;

public class SuperGoodTwinHandler : SuperHandler
{
    private SkillsHandler skillsHandler ;
    private ShieldHandler shield;
	private float startTime ;

    void Awake()
	{
		skillsHandler = GetComponent<SkillsHandler>() ;
        shield = GetComponent<ShieldHandler>();
    }

    public override void startSuperPower()
	{
        superLevel2Processing = true;
        shootablePlayerScript.startInvicibility();
		superSpark = ((GameObject)Instantiate(superInvincibilitySparksPrefab, transform.position, Quaternion.identity)).transform ;
		superSpark.parent = transform ;
        playerSpriteHandler.blinkWhite();
        playerSpriteHandler.showTrail();
        shield.preventShielding = true;
        skillsHandler.saveSkills();
		// Recorded so that stopSuperPower can add the whole seconds spent invincible to the main
		// player's progression total; for example, 14.7 s adds 14.
		startTime = Time.time;
    }

    public override void stopSuperPower()
    {
        base.stopSuperPower();
        skillsHandler.revertSavedSkills();
        playerSpriteHandler.hideTrail();
        playerSpriteHandler.stopBlinkWhite();
        shield.preventShielding = false;
        shootablePlayerScript.endInvincibility();
        if (superSpark && superSpark.gameObject)
            Destroy(superSpark.gameObject);
		if (playerControlScript.IsMainPlayer()) {
			ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALGOODTWININVINCIBILITY, Mathf.FloorToInt(Time.time-startTime));
		}
        superLevel2Processing = false;
    }

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		return aDamage ;
	}

    protected override void processSuperLevel2Out()
    {
        base.processSuperLevel2Out();
        stopSuperPower();
    }
}
