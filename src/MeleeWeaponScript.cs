/*
 * Melee weapon driven by sprite animation events rather than colliders. Start subscribes to the
 * child animator, and frame events strike the owner's current melee target. The push direction is
 * judged from the root's position.
 */
using UnityEngine;

public class MeleeWeaponScript : WeaponScript 
{
    private tk2dSpriteAnimator animator;

    public override int getDamage(Vector3 aPosition)
    {
        return damage;
    }

    public override float getShotDuration(Vector3 aPosition)
    {
        return shotDuration;
    }

    public override Vector3 getImpactForce(Rigidbody2D aBody, Vector3 aPosition)
    {
        return new Vector3(((aPosition - transform.root.position).x > 0 ? 1 : -1) * impactForce.x, impactForce.y, 0) * IMPACT_FORCE_MULTIPLIER;
    }

    private void Start()
    {
        animator = GetComponentInChildren<tk2dSpriteAnimator>();
        animator.AnimationEventTriggered += AnimationEventHandler;
    }

    void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        // Only frames carrying event int 65 or 66 do anything: 65 plays a sound, and 66 strikes.
        int eventInt = clip.GetFrame(frameNum).eventInt;

        switch (eventInt)
        {
            case 65:
                soundManager.play(9);
                break;
            case 66:
                // Perform the impact
                ShootableScript shootable = origin.currentMeleeTarget;
                if (shootable)
                {
                    shootable.hit(this, transform.position, transform.FindChild("Sprite/Impact").position);
                    soundManager.play(10);
                    origin.Vibrate(ConstantDefs.VIB_MELEE_INTENSITY, ConstantDefs.VIB_MELEE_TIME);
                }
                break;
            default:
                break;
        }
    }
}
