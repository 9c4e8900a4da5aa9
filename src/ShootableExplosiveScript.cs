/*
 * Makes the object explode and destroy itself when struck by an explosive weapon or a boomerang.
 * Any other weapon leaves it untouched, and the hit reports false.
 */
using UnityEngine;

public class ShootableExplosiveScript : ShootableScript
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
        return a_source.GetType() == typeof(ExplosiveWeaponScript) || a_source.GetType() == typeof(BoomarangScript);
    }
}
