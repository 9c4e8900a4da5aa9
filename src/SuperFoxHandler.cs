/*
 * Spends the full gauge to spawn the FoxShield resource at the player, credits every laser beam
 * weapon inside it to the player, and destroys the shield after 8 seconds.
 */
using UnityEngine;

public class SuperFoxHandler : SuperHandler
{
    private GameObject m_shield = null;

    public override void startSuperPower()
    {
        playerControlScript.superGaugeManager.spendGauge(100);
        m_shield = (GameObject)Instantiate(Resources.Load("FoxShield"), transform.position, Quaternion.identity);
        FoxLaserBeamWeaponScript[] tabObj = m_shield.GetComponentsInChildren<FoxLaserBeamWeaponScript>();
        foreach (FoxLaserBeamWeaponScript obj in tabObj)
            obj.origin = this.playerControlScript;
        Destroy(m_shield, 8);
    }

	public override int processHitOnSuperLevel2 (int aDamage, WeaponScript aSource)
	{
		return aDamage ;
	}
}
