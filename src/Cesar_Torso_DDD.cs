/*
 * Builds the Cesar torso's sprite and animation collections for each skin, using the same Define,
 * Reset, CreateSkin sequence as the shotgun definition. Every torso sprite carries four attach
 * points, Legs, Shotgun, Head and Jetpack, whose coordinates shift in the idle and running frames.
 * The animation collection reuses the clip names found in the shotgun and head definitions and
 * adds Jetpacking, Running and three jumping clips. Triggers sit on the last Counter frames and on
 * the final Victory frame.
 */
using System;
using UnityEngine;

public class Cesar_Torso_DDD : tk2dDataDefinition
{
    public const string character = "Cesar";
    public const string part = "Torso";

    /// <summary>
    /// Each name here needs a matching folder such as "TorsoDefault/images".
    /// </summary>
    public string[] skins = new string[] { "Default", "Nude" };

    /// <summary>
    /// Reset runs before every CreateSkin call. CreateSkin then sets every Settings field itself,
    /// so the order of skins does not matter.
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
        Settings.InputPath = "Custom Assets/sprites/Characters/Cesar/Torso";
        Settings.OutputPath = "Custom Assets/sprites/Characters/Cesar/Torso";
        Settings.PixelsPerMeter = 1;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = FilterMode.Point;
        Settings.RemoveDuplicates = true;

        // Sprites

        var sc = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
        sc.InputPath = part + skin + "/images";
        sc.OutputPath = part + skin + "/Resources";
        // A wildcard sprite gives one shared set of attach points, all at (32, 32), to every image
        // it matches. Frames that need other points, such as idle and running, are listed one by
        // one instead.
        Sprite.Add("_torso_counter_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_hurt_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        // Across idle_0 to idle_3 the Shotgun, Head and Jetpack points sit at y 32, 33, 34, 33
        // while Legs stays at (32, 32). Parts fixed to those points therefore rise and fall with
        // the torso through the Idle loop.
        Sprite.Add("_torso_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_idle_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 33, 0).AttachPoint("Head", 32, 33, 0).AttachPoint("Jetpack", 32, 33, 0);
        Sprite.Add("_torso_idle_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 34, 0).AttachPoint("Head", 32, 34, 0).AttachPoint("Jetpack", 32, 34, 0);
        Sprite.Add("_torso_idle_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 33, 0).AttachPoint("Head", 32, 33, 0).AttachPoint("Jetpack", 32, 33, 0);
        Sprite.Add("_torso_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_jumping_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_melee_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        // In running frames the Head point is one pixel right, at x 33. Over each four frames its
        // y runs 33, 34, 33, 32, Shotgun and Jetpack run 32, 33, 32, 31, and Legs drops to 31 only
        // on frames 3 and 7.
        Sprite.Add("_torso_running_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 33, 33, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_running_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 33, 0).AttachPoint("Head", 33, 34, 0).AttachPoint("Jetpack", 32, 33, 0);
        Sprite.Add("_torso_running_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 33, 33, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_running_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31, 0).AttachPoint("Shotgun", 32, 31, 0).AttachPoint("Head", 33, 32, 0).AttachPoint("Jetpack", 32, 31, 0);
        Sprite.Add("_torso_running_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 33, 33, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_running_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 33, 0).AttachPoint("Head", 33, 34, 0).AttachPoint("Jetpack", 32, 33, 0);
        Sprite.Add("_torso_running_6.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 33, 33, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_running_7.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31, 0).AttachPoint("Shotgun", 32, 31, 0).AttachPoint("Head", 33, 32, 0).AttachPoint("Jetpack", 32, 31, 0);
        Sprite.Add("_torso_stomped_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);
        Sprite.Add("_torso_victory_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0).AttachPoint("Shotgun", 32, 32, 0).AttachPoint("Head", 32, 32, 0).AttachPoint("Jetpack", 32, 32, 0);

        // AnimationCollection

        var ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";
        // The three triggers land on the last three Counter frames, in the order before, Counter,
        // after. At 12 per second the first fires on frame index 3, 0.25 s in, and each following
        // one about 0.08 s later.
        DefineTrigger("Counter_before", string.Empty, 32, 0f);
        DefineTrigger("Counter", string.Empty, 33, 0f);
        DefineTrigger("Counter_after", string.Empty, 34, 0f);
        Clip.Add("Counter", "Once", 12);
        Frame
            .Add("_torso_counter_0")
            .Add("_torso_counter_1")
            .Add("_torso_counter_2")
            .Add("_torso_counter_3").Trigger("Counter_before")
            .Add("_torso_counter_4").Trigger("Counter")
            .Add("_torso_counter_5").Trigger("Counter_after");
        // The Dead clips use the same layout as in the shotgun definition, with each loop start at
        // the last zero-based frame index.
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_torso_dead_left_air_*")
            .Range(0, 2);
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_torso_dead_left_from_ground_0")
            .Add("_torso_dead_left_air_*")
            .Range(0, 2);
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_torso_dead_left_to_ground_*")
            .Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_torso_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_torso_dead_right_from_ground_0")
            .Add("_torso_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_torso_dead_right_to_ground_*")
            .Range(0, 1);
        // Four idle frames loop at 8 per second, a half-second cycle.
        Clip.Add("Idle", "Loop", 8);
        Frame
            .Add("_torso_idle_*")
            .Range(0, 3);
        // A single looping frame.
        Clip.Add("Jetpacking", "Loop", 8);
        Frame
            .Add("_torso_jetpacking_0");
        // The jumping clips run at 16 per second, twice the rate of most others. Jumping_asc stays
        // on air_asc_2 after its first pass, and Jumping_dsc stays on dsc_1.
        Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
        Frame
            .Add("_torso_jumping_air_asc_*")
            .Range(0, 2);
        Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
        Frame
            .Add("_torso_jumping_air_dsc_*")
            .Range(0, 1);
        // The impulse clip ends on the idle_0 sprite rather than on a jumping image. It has three
        // frames in all, about 0.19 s.
        Clip.Add("Jumping_impulse", "Once", 16);
        Frame
            .Add("_torso_jumping_impulse_0")
            .Add("_torso_jumping_impulse_1")
            .Add("_torso_idle_0");
        // The torso Melee clip is a single idle_0 frame at 8 per second, while the shotgun and
        // head Melee clips have seven frames at 12.
        Clip.Add("Melee", "Once", 8);
        Frame
            .Add("_torso_idle_0");
        // Eight running frames loop at 8 per second, one cycle per second, and the four-frame
        // attach-point pattern above repeats twice in each cycle.
        Clip.Add("Running", "Loop", 8);
        Frame
            .Add("_torso_running_*")
            .Range(0, 7);
        // This clip has the same seven-frame, 8-per-second layout as the shotgun and head Shot
        // clips, with frame 2 held for three frames.
        Clip.Add("Shot_left", "Once", 8);
        Frame
            .Add("_torso_hurt_shot_to_left_0")
            .Add("_torso_hurt_shot_to_left_1")
            .Add("_torso_hurt_shot_to_left_2")
            .Add("_torso_hurt_shot_to_left_2")
            .Add("_torso_hurt_shot_to_left_2")
            .Add("_torso_hurt_shot_to_left_3")
            .Add("_torso_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8);
        Frame
            .Add("_torso_hurt_shot_to_right_0")
            .Add("_torso_hurt_shot_to_right_1")
            .Add("_torso_hurt_shot_to_right_2")
            .Add("_torso_hurt_shot_to_right_2")
            .Add("_torso_hurt_shot_to_right_2")
            .Add("_torso_hurt_shot_to_right_3")
            .Add("_torso_hurt_shot_to_right_4");
        Clip.Add("Stomped", "Once", 8);
        Frame
            .Add("_torso_stomped_*")
            .Range(0, 1);
        // Frames 0 to 7 come from the wildcard range, and victory_8 is added by name so the
        // Victory trigger can sit on it. That ninth frame is index 8, the loop start, so it is
        // also the frame the clip stays on.
        DefineTrigger("Victory", string.Empty, 74, 0f);
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
        Frame
            .Add("_torso_victory_*")
            .Range(0, 7)
            .Add("_torso_victory_8").Trigger("Victory");
    }
}
