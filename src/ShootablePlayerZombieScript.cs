/*
 * In story chapter 5 this player ignores zombie and bat contact hits. Otherwise every source
 * affects it.
 */
using UnityEngine;

public class ShootablePlayerZombieScript : ShootablePlayerScript
{
    public override bool IsAffectedBy(WeaponScript a_source)
    {
        return PermanentGameProperties.instance.m_StoryChapter != 5 || ( a_source.GetType() != typeof(ZombieContactScript) && a_source.GetType() != typeof(BatContactScript));
    }
}
