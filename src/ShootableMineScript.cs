/*
 * Detonates the object through its ExplosiveScript when an explosive, contact or particle weapon
 * hits it, and reports true. Other weapon types are ignored. Matching uses the exact runtime type,
 * so subclasses of these weapons don't count.
 */
using UnityEngine;

public class ShootableMineScript : ShootableScript
{
    public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
        bool result = false;

        if (IsAffectedBy(aSource))
        {
            result = true;
            GetComponent<ExplosiveScript>().explodeAndDestroy();
        }

        return result;
    }

    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return a_source.GetType() == typeof(ExplosiveWeaponScript) || a_source.GetType() == typeof(ContactWeaponScript) || a_source.GetType() == typeof(ParticuleWeaponScript);
    }
}
