/*
 * Laser beam hits affect this player only when story chapter is -1. Every other weapon always
 * does.
 */
using UnityEngine;

public class ShootableShevilScript : ShootablePlayerScript
{
    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return PermanentGameProperties.instance.m_StoryChapter == -1 || a_source.GetType() != typeof(LaserbeamWeaponScript);
    }
}
