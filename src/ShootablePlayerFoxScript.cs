/*
 * Laser beam hits are ignored only in story chapter 4. Otherwise every weapon affects this player.
 */
using UnityEngine;

public class ShootablePlayerFoxScript : ShootablePlayerScript
{
    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return PermanentGameProperties.instance.m_StoryChapter != 4 || a_source.GetType() != typeof(LaserbeamWeaponScript);
    }
}
