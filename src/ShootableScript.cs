/*
 * Base hit target. hit returns false and IsAffectedBy returns true until a subclass overrides
 * them. Subclasses use getImpactDirection for the side of an impact.
 */
using UnityEngine;
using System.Collections;

public class ShootableScript : MonoBehaviour
{
	protected ArrayList currentShootingWeapons = new ArrayList();
	
	public virtual bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
	{
		return false;
	}
	
	private IEnumerator removeShootingWeapon(ParticuleWeaponScript aWeapon)
	{
		yield return new WaitForSeconds(0.2f);
		currentShootingWeapons.Remove(aWeapon);
	}
	
	private bool isCurrentlyShooting(ParticuleWeaponScript aWeapon)
	{
		return (currentShootingWeapons.IndexOf(aWeapon) != -1);
	}

	/// <summary>
	/// Own x minus source x, so the value is positive when the source is to the left. A source at
	/// x=2 and this object at x=5 give 3.
	/// </summary>
	protected float getImpactDirection(Vector3 aSourcePosition)
	{
		return (transform.position - aSourcePosition).x;
	}

    public virtual bool IsAffectedBy(WeaponScript a_source)
    {
        return true;
    }
}
