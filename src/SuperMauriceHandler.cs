/*
 * A sniper-mode super. startSuperPower blocks normal control and animation and adds a
 * SuperMauriceSniperControl credited to the player. For a CPU player it also calls TargetPlayer
 * and ReleaseAllKeys. stopSuperPower removes that component and restores control. It runs when the
 * gauge drain ends, and processHitOnSuperLevel2 also calls it before passing the damage through
 * unchanged.
 */
using UnityEngine;

public class SuperMauriceHandler : SuperHandler
{
    public override void startSuperPower()
    {
        superLevel2Processing = true;
        playerControlScript.preventControlHandling = true;
        playerControlScript.bypassAnimation = true;
        SuperMauriceSniperControl modeSniperControl = gameObject.AddComponent<SuperMauriceSniperControl>();
        modeSniperControl.origin = playerControlScript;
        if (playerControlScript.GetType() == typeof(PlayerCPUControlScript))
        {
            modeSniperControl.m_modeCPU = true;
            ((PlayerCPUControlScript)playerControlScript).TargetPlayer();
            ((PlayerCPUControlScript)playerControlScript).ReleaseAllKeys();
        }
        else
        {
            modeSniperControl.m_modeCPU = false;
        }

        // The sniper fade time is four fifths of the super's duration: 12 s with the default of
        // 15.
        modeSniperControl.InitializeFadeTime(4 * superInvincibilityTime / 5);
		superSpark = ((GameObject)Instantiate(superInvincibilitySparksPrefab, transform.position, Quaternion.identity)).transform ;
		superSpark.parent = transform ;
    }

    public override void stopSuperPower()
    {
        base.stopSuperPower();
        Destroy(gameObject.GetComponent<SuperMauriceSniperControl>());
        superLevel2Processing = false;
        playerControlScript.preventControlHandling = false;
        playerControlScript.bypassAnimation = false;
        playerSpriteHandler.OverrideAnimation("Idle");
        if (superSpark && superSpark.gameObject)
            Destroy(superSpark.gameObject);
        flash();
    }

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		stopSuperPower() ;
		return aDamage ;
	}

    protected override void processSuperLevel2Out()
    {
        base.processSuperLevel2Out();
        stopSuperPower();
    }
}
