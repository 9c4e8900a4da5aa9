/*
 * When m_active is set and IsAffectedBy agrees, a hit calls explodeThenDestroy with 0.8 and
 * deactivates the object. Here IsAffectedBy returns false for every source.
 */
using UnityEngine;

public class ShootableRocketScript  : ShootableScript
{
	public bool m_active=true;
    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool result = false;

        if (m_active && IsAffectedBy(aSource))
        {
            result = true;
            GetComponent<ExplosiveScript>().explodeThenDestroy(0.8f);
			gameObject.SetActive(false);
        }
        
        return result;
    }

    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return false;
    }
}
