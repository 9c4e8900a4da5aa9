/*
 * Builds the Boss jetpack's sprite and animation collections for each skin, using the same Define,
 * Reset and CreateSkin sequence as the head definition. Sprites are added with one pattern per
 * animation group rather than a single wildcard. That lets two groups, burst and jetpacking, carry
 * a Light attach point while the rest get only the shared anchor and collider settings. The clips
 * then pick frames from those sprites by name, either singly or as numbered runs.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

public class Boss_Jetpack_DDD : tk2dDataDefinition {

    public const string character = "Boss";
    public const string part      = "Jetpack";

    public string[] skins = { "Default" };

    public Boss_Jetpack_DDD() {
    }

    public override void Define() {
        for (int i = 0; i < skins.Length; ++i) {
            Reset();
            CreateSkin(skins[i]);
        }
    }

    private void CreateSkin(string skin) {

        Settings.InputPath                = "Custom Assets/sprites/Characters/Boss/Jetpack";
        Settings.OutputPath               = "Custom Assets/sprites/Characters/Boss/Jetpack";
        Settings.PixelsPerMeter           = 1.0f;
        Settings.PadAmount                = 1;
        Settings.DisableTrimming          = true;
        Settings.DisableRotation          = true;
        Settings.NormalGenerationMode     = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter                   = FilterMode.Point;
        Settings.RemoveDuplicates         = true;

        // Sprites
        SpriteCollection sc = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
        sc.InputPath = part + skin + "/images";
        sc.OutputPath = part + skin + "/Resources";

        // The Light point at (27, 42) is set on the burst and jetpacking images and on no other
        // group. A new image group needs its own pattern line here, with AttachPoint added if it
        // should carry Light as well.
        Sprite.Add("_jetpack_burst_*.png"     ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light",27,42);
        Sprite.Add("_jetpack_counter_*.png"   ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_dead_*.png"      ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_hurt_*.png"      ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_idle_*.png"      ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light",27,42);
        Sprite.Add("_jetpack_jumping_*.png"   ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_running_*.png"   ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_melee_*.png"     ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_stomped_*.png"   ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_jetpack_victory_*.png"   ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);


        // Animations
        AnimationCollection ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";

        // Animation: Burst - wrapmode Once, fps 12
        Clip.Add("Burst", "Once", 12);
            // Range(0, 4) is read as inclusive, consistent with the Shotgun file listing counter_0
            // to counter_5 for its Range(0, 5). Here that means five burst frames, about 417 ms at
            // 12 fps.
            Frame.Add("_jetpack_burst_*").Range(0, 4);

        // Animation: Counter - wrapmode Once, fps 12
        Clip.Add("Counter", "Once", 12);
            Frame.Add("_jetpack_counter_*").Range(0, 5);

        // Animation: Dead_left_air - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_jetpack_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_jetpack_dead_left_from_ground_0");
            // The single from_ground frame takes index 0 and shifts the air frames to indices 1 to
            // 3. LoopStart(3) therefore keeps this clip repeating its final frame, just as
            // LoopStart(2) does for Dead_left_air.
            Frame.Add("_jetpack_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_jetpack_dead_left_to_ground_*").Range(0, 1);

        // Animation: Dead_right - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_jetpack_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_jetpack_dead_right_from_ground_0");
            Frame.Add("_jetpack_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_jetpack_dead_right_to_ground_*").Range(0, 1);

        // Animation: Idle - wrapmode Single, fps 8
        Clip.Add("Idle", "Single", 8);
            Frame.Add("_jetpack_idle_0");

        // Animation: Running - wrapmode Loop, fps 8
        Clip.Add("Running", "Loop", 8);
            Frame.Add("_jetpack_running_0");

        // Animation: Jetpacking - wrapmode Loop, fps 8
        Clip.Add("Jetpacking", "Loop", 8);
            // Jetpacking cycles jetpacking_0 to jetpacking_3, four frames or 500 ms per loop at 8
            // fps. Jetpacking_Off below plays jetpacking_3 to jetpacking_6 once. jetpacking_3 is
            // shared, so the off sequence begins on the pose each loop cycle ends with.
            Frame.Add("_jetpack_jetpacking_*").Range(0, 3);

        // Animation: Jetpacking_Off - wrapmode Once, fps 8
        Clip.Add("Jetpacking_Off", "Once", 8);
            // Four frames at 8 fps, so the switch-off runs for 500 ms and then stops on
            // jetpacking_6.
            Frame.Add("_jetpack_jetpacking_*").Range(3, 6);

        // Animation: Shot_left - wrapmode Once, fps 8
        Clip.Add("Shot_left", "Once", 8);
            // hurt_shot_to_left_2 appears three times, holding for 375 ms of the 875 ms clip at 8
            // fps. This is the same timing the head, legs and shotgun give Shot_left.
            Frame.Add("_jetpack_hurt_shot_to_left_0");
            Frame.Add("_jetpack_hurt_shot_to_left_1");
            Frame.Add("_jetpack_hurt_shot_to_left_2");
            Frame.Add("_jetpack_hurt_shot_to_left_2");
            Frame.Add("_jetpack_hurt_shot_to_left_2");
            Frame.Add("_jetpack_hurt_shot_to_left_3");
            Frame.Add("_jetpack_hurt_shot_to_left_4");

        // Animation: Shot_right - wrapmode Once, fps 8
        Clip.Add("Shot_right", "Once", 8);
            Frame.Add("_jetpack_hurt_shot_to_right_0");
            Frame.Add("_jetpack_hurt_shot_to_right_1");
            Frame.Add("_jetpack_hurt_shot_to_right_2");
            Frame.Add("_jetpack_hurt_shot_to_right_2");
            Frame.Add("_jetpack_hurt_shot_to_right_2");
            Frame.Add("_jetpack_hurt_shot_to_right_3");
            Frame.Add("_jetpack_hurt_shot_to_right_4");

        // Animation: Stomped - wrapmode Once, fps 8
        Clip.Add("Stomped", "Once", 8);
            Frame.Add("_jetpack_stomped_*").Range(0, 1);

        // Animation: Victory - wrapmode LoopSection, fps 8
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
            // Nine frames, victory_0 to victory_8. LoopStart(8) repeats only the last frame after
            // the first pass, matching the other parts' Victory clips.
            Frame.Add("_jetpack_victory_*").Range(0, 8);

    }
}
