/*
 * Builds, for each listed skin of the Cesar shotgun, one sprite collection and one animation
 * collection through the inherited tk2dDataDefinition builder calls. Define loops over the skins
 * and calls Reset and then CreateSkin for each one. Every skin goes through the same sequence:
 * assign Settings, add the sprite collection and its sprites, then add the animation collection
 * with its triggers, clips and frames. The skin name is used only to build collection names and
 * folder paths, so each skin folder must hold images with the same file names. Clips refer to the
 * sprites added above them by name, without the .png extension.
 */
using System;
using UnityEngine;

public class Cesar_Shotgun_DDD : tk2dDataDefinition
{
    public const string character = "Cesar";
    public const string part = "Shotgun";

    /// <summary>
    /// The array order sets the build order. Adding a name here makes Define build another pair of
    /// collections, with images read from the folder named part plus skin, for example
    /// "ShotgunNude/images".
    /// </summary>
    public string[] skins = new string[] { "Default", "Nude" };

    /// <summary>
    /// Reset is called before every CreateSkin, and CreateSkin assigns every Settings field itself,
    /// so no skin depends on values left by the one built before it. An empty skins array builds
    /// nothing.
    /// </summary>
    public override void Define()
    {
        for (int i = 0; i < skins.Length; ++i)
        {
            Reset();
            CreateSkin(skins[i]);
        }
    }

    private void CreateSkin(string skin)
    {
        // The base paths are written out in full rather than built from character and part, so
        // renaming either constant leaves these paths unchanged.
        Settings.InputPath = "Custom Assets/sprites/Characters/Cesar/Shotgun";
        Settings.OutputPath = "Custom Assets/sprites/Characters/Cesar/Shotgun";
        // At 1 pixel per meter, one source pixel is one world unit. Together with point filtering
        // and no trimming or rotation, the sprites keep their pixel grid and full image
        // rectangles.
        Settings.PixelsPerMeter = 1;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = FilterMode.Point;
        Settings.RemoveDuplicates = true;

        // Sprites

        var sc = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
        // These relative folders change per skin: "ShotgunDefault/images" in,
        // "ShotgunDefault/Resources" out.
        sc.InputPath = part + skin + "/images";
        sc.OutputPath = part + skin + "/Resources";
        // Every shotgun sprite is centered on its anchor and has no collider. The "Super" attach
        // point moves from frame to frame, for example (38, 21) on counter_0 and (26, 13) on
        // counter_1, so anything fixed to it follows the drawn pose. Counter frames 0 and 5 share
        // the same point.
        Sprite.Add("_shotgun_counter_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0);
        Sprite.Add("_shotgun_counter_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 13, 0);
        Sprite.Add("_shotgun_counter_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0);
        Sprite.Add("_shotgun_counter_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 9, 0);
        Sprite.Add("_shotgun_counter_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0);
        Sprite.Add("_shotgun_counter_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0);
        // This wildcard covers every dead image the Dead clips below use: left and right air,
        // from_ground and to_ground. These are the only shotgun sprites given no attach point.
        Sprite.Add("_shotgun_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_shotgun_fire_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 35, 0);
        Sprite.Add("_shotgun_fire_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0);
        Sprite.Add("_shotgun_fire_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 35, 0);
        Sprite.Add("_shotgun_fire_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0);
        Sprite.Add("_shotgun_fire_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0);
        Sprite.Add("_shotgun_fire_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0);
        Sprite.Add("_shotgun_hurt_shot_to_left_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 41, 27, 0);
        Sprite.Add("_shotgun_hurt_shot_to_left_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 20, 0);
        Sprite.Add("_shotgun_hurt_shot_to_left_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0);
        Sprite.Add("_shotgun_hurt_shot_to_left_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0);
        Sprite.Add("_shotgun_hurt_shot_to_left_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0);
        Sprite.Add("_shotgun_hurt_shot_to_right_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0);
        Sprite.Add("_shotgun_hurt_shot_to_right_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 22, 0);
        Sprite.Add("_shotgun_hurt_shot_to_right_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0);
        Sprite.Add("_shotgun_hurt_shot_to_right_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0);
        Sprite.Add("_shotgun_hurt_shot_to_right_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0);
        Sprite.Add("_shotgun_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 34, 0);
        Sprite.Add("_shotgun_melee_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 40, 24, 0);
        Sprite.Add("_shotgun_melee_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 17, 20, 0);
        // melee_2 is the only sprite with a second attach point, "Impact" at (43, 35). The Melee
        // clip fires Melee_hit on this frame.
        Sprite.Add("_shotgun_melee_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 30, 27, 0).AttachPoint("Impact", 43, 35, 0);
        Sprite.Add("_shotgun_melee_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0);
        Sprite.Add("_shotgun_stomped_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 36, 0);
        Sprite.Add("_shotgun_stomped_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 41, 0);
        Sprite.Add("_shotgun_victory_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 34, 0);
        Sprite.Add("_shotgun_victory_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0);
        Sprite.Add("_shotgun_victory_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 36, 0);
        Sprite.Add("_shotgun_victory_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);
        Sprite.Add("_shotgun_victory_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);
        Sprite.Add("_shotgun_victory_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);
        Sprite.Add("_shotgun_victory_6.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);
        Sprite.Add("_shotgun_victory_7.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);
        Sprite.Add("_shotgun_victory_8.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0);

        // AnimationCollection

        var ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";
        // Counter plays frames 0 to 5 once, six frames at 12 per second, half a second in all.
        Clip.Add("Counter", "Once", 12);
        Frame
            .Add("_shotgun_counter_*")
            .Range(0, 5);
        // In each LoopSection clip the loop start is the index of the last frame, counting from
        // zero. Range(0, 2) gives three frames and LoopStart(2) marks the third, so the fall plays
        // once and the clip then stays on the final pose.
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_shotgun_dead_left_air_*")
            .Range(0, 2);
        // from_ground_0 is put before the three air frames, giving four frames. LoopStart
        // therefore moves to 3 so the loop still covers only air_2, the last frame.
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_shotgun_dead_left_from_ground_0")
            .Add("_shotgun_dead_left_air_*")
            .Range(0, 2);
        // Two frames; LoopStart(1) keeps the second one.
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_shotgun_dead_left_to_ground_*")
            .Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_shotgun_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_shotgun_dead_right_from_ground_0")
            .Add("_shotgun_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_shotgun_dead_right_to_ground_*")
            .Range(0, 1);
        // Each trigger is defined before the clip whose frames name it. The third argument is
        // passed as written, 0 and 1 here, and the last argument is 0f for every trigger in these
        // definitions.
        DefineTrigger("Fire_shot", string.Empty, 0, 0f);
        DefineTrigger("Fire_shell", string.Empty, 1, 0f);
        // Nine frames at 20 per second make the clip last 0.45 s. Fire_shot sits on the first
        // frame. Fire_shell sits on the eighth frame, the middle of three repeated fire_5 frames,
        // about 0.35 s in.
        Clip.Add("Fire", "Once", 20);
        Frame
            .Add("_shotgun_fire_0").Trigger("Fire_shot")
            .Add("_shotgun_fire_1")
            .Add("_shotgun_fire_2")
            .Add("_shotgun_fire_3")
            .Add("_shotgun_fire_4")
            .Add("_shotgun_fire_4")
            .Add("_shotgun_fire_5")
            .Add("_shotgun_fire_5").Trigger("Fire_shell")
            .Add("_shotgun_fire_5");
        // A single frame in a looping clip simply holds the idle pose.
        Clip.Add("Idle", "Loop", 8);
        Frame
            .Add("_shotgun_idle_0");
        DefineTrigger("Melee_start", string.Empty, 65, 0f);
        DefineTrigger("Melee_hit", string.Empty, 66, 0f);
        // Seven frames at 12 per second. melee_2 is repeated four times, so the pose carrying the
        // Impact point stays for a third of a second, and only its first copy fires Melee_hit.
        Clip.Add("Melee", "Once", 12);
        Frame
            .Add("_shotgun_melee_0").Trigger("Melee_start")
            .Add("_shotgun_melee_1")
            .Add("_shotgun_melee_2").Trigger("Melee_hit")
            .Add("_shotgun_melee_2")
            .Add("_shotgun_melee_2")
            .Add("_shotgun_melee_2")
            .Add("_shotgun_melee_3");
        // Seven frames at 8 per second, 0.875 s in all, with frame 2 shown three times. Shot_right
        // below has the same shape.
        Clip.Add("Shot_left", "Once", 8);
        Frame
            .Add("_shotgun_hurt_shot_to_left_0")
            .Add("_shotgun_hurt_shot_to_left_1")
            .Add("_shotgun_hurt_shot_to_left_2")
            .Add("_shotgun_hurt_shot_to_left_2")
            .Add("_shotgun_hurt_shot_to_left_2")
            .Add("_shotgun_hurt_shot_to_left_3")
            .Add("_shotgun_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8);
        Frame
            .Add("_shotgun_hurt_shot_to_right_0")
            .Add("_shotgun_hurt_shot_to_right_1")
            .Add("_shotgun_hurt_shot_to_right_2")
            .Add("_shotgun_hurt_shot_to_right_2")
            .Add("_shotgun_hurt_shot_to_right_2")
            .Add("_shotgun_hurt_shot_to_right_3")
            .Add("_shotgun_hurt_shot_to_right_4");
        // Two stomped frames, 0 and 1, played once.
        Clip.Add("Stomped", "Once", 8);
        Frame
            .Add("_shotgun_stomped_*")
            .Range(0, 1);
        // Range(0, 8) gives nine victory frames. LoopStart(8) keeps only the last frame looping
        // once the sequence has played through.
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
        Frame
            .Add("_shotgun_victory_*")
            .Range(0, 8);
    }
}
