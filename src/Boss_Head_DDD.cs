/*
 * Builds the Boss head's 2D Toolkit sprite collection and animation collection once for each name
 * in skins. Define calls Reset and then CreateSkin for each skin. CreateSkin fills the shared
 * Settings, adds a sprite collection and its sprites, and then adds an animation collection
 * followed by its clips. The code relies on call order: Frame.Add takes no clip argument and sits
 * under the Clip.Add written above it, and each Clip.Add follows the AnimationCollection.Add it
 * belongs to.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

public class Boss_Head_DDD : tk2dDataDefinition {

    public const string character = "Boss";
    public const string part      = "Head";

    /// <summary>
    /// Each entry gets one pass of CreateSkin. With the lone "Default" entry, the collections are
    /// named Boss_HeadDefault_Sprites and Boss_HeadDefault_Anims and read from HeadDefault/images.
    /// An empty array defines nothing.
    /// </summary>
    public string[] skins = { "Default" };

    public Boss_Head_DDD() {
    }

    public override void Define() {
        for (int i = 0; i < skins.Length; ++i) {
            Reset();
            CreateSkin(skins[i]);
        }
    }

    private void CreateSkin(string skin) {

        Settings.InputPath                = "Custom Assets/sprites/Characters/Boss/Head";
        Settings.OutputPath               = "Custom Assets/sprites/Characters/Boss/Head";
        Settings.PixelsPerMeter           = 1.0f;
        Settings.PadAmount                = 1;
        // Trimming and rotation are off, so each sprite keeps its full image rectangle, upright.
        // The MiddleCenter anchor set below is therefore the center of that rectangle, not of its
        // opaque pixels. Point filtering samples texels without blending them.
        Settings.DisableTrimming          = true;
        Settings.DisableRotation          = true;
        Settings.NormalGenerationMode     = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter                   = FilterMode.Point;
        Settings.RemoveDuplicates         = true;

        // Sprites
        SpriteCollection sc = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
        sc.InputPath = part + skin + "/images";
        sc.OutputPath = part + skin + "/Resources";

        // One wildcard brings in every image matching _head_*.png, all with the same anchor and no
        // collider. The frame names used in the clips are these file names without the .png
        // extension.
        Sprite.Add("_" + part.ToLower() + "_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        // Animations
        AnimationCollection ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";

        // Animation: Burst - wrapmode Once, fps 12
        Clip.Add("Burst", "Once", 12);
            // burst_3 appears twice, so at 12 fps it stays on screen for 2/12 s, about 167 ms, and
            // the four-frame clip lasts about 333 ms.
            Frame.Add("_head_burst_1");
            Frame.Add("_head_burst_2");
            Frame.Add("_head_burst_3");
            Frame.Add("_head_burst_3");

        // Animation: Counter - wrapmode Once, fps 12
        Clip.Add("Counter", "Once", 12);
            Frame.Add("_head_counter_*").Range(0, 5);

        // Animation: Crouch - wrapmode Once, fps 8
        Clip.Add("Crouch", "Once", 8);
            Frame.Add("_head_jumping_crouch_*").Range(0, 1);

        // Animation: Dead_left_air - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
            // In this file each LoopSection clip sets LoopStart to its last frame index. Here
            // Range(0, 2) yields three frames, indices 0 to 2, so the clip plays through once and
            // then repeats only index 2. Adding or removing frames means LoopStart has to move
            // with them.
            Frame.Add("_head_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_head_dead_left_from_ground_0");
            Frame.Add("_head_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_head_dead_left_to_ground_*").Range(0, 1);

        // Animation: Dead_right - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_head_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_head_dead_right_from_ground_0");
            Frame.Add("_head_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_head_dead_right_to_ground_*").Range(0, 1);

        // Animation: Idle - wrapmode Loop, fps 8
        Clip.Add("Idle", "Loop", 8);
            Frame.Add("_head_idle_0");

        // Animation: Run - wrapmode Loop, fps 8
        Clip.Add("Running", "Loop", 8);
            Frame.Add("_head_running_0");

        // Animation: Jumping_asc - wrapmode LoopSection, fps 16
        Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
            Frame.Add("_head_jumping_air_asc_*").Range(0, 2);

        // Animation: Jumping_dsc - wrapmode LoopSection, fps 16
        Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
            Frame.Add("_head_jumping_air_dsc_*").Range(0, 1);

        // Animation: Jumping_impulse - wrapmode Once, fps 16
        Clip.Add("Jumping_impulse", "Once", 16);
            Frame.Add("_head_jumping_impulse_*").Range(0, 1);

        // Animation: Melee - wrapmode Once, fps 12
        Clip.Add("Melee", "Once", 12);
        // Seven frames at 12 fps run about 583 ms, and melee_2 is held for four of them, about 333
        // ms. The Shotgun file's Melee clip uses the same sequence and rate.
        Frame.Add("_head_melee_0");
        Frame.Add("_head_melee_1");
        Frame.Add("_head_melee_2");
        Frame.Add("_head_melee_2");
        Frame.Add("_head_melee_2");
        Frame.Add("_head_melee_2");
        Frame.Add("_head_melee_3");

        // Animation: Shot_left - wrapmode Once, fps 8
        Clip.Add("Shot_left", "Once", 8);
            // Frame 2 repeats three times, so it holds for 375 ms at 8 fps inside an 875 ms clip.
            // The Jetpack, Legs and Shotgun files give Shot_left the same seven-frame order at 8
            // fps.
            Frame.Add("_head_hurt_shot_to_left_0");
            Frame.Add("_head_hurt_shot_to_left_1");
            Frame.Add("_head_hurt_shot_to_left_2");
            Frame.Add("_head_hurt_shot_to_left_2");
            Frame.Add("_head_hurt_shot_to_left_2");
            Frame.Add("_head_hurt_shot_to_left_3");
            Frame.Add("_head_hurt_shot_to_left_4");

        // Animation: Shot_right - wrapmode Once, fps 8
        Clip.Add("Shot_right", "Once", 8);
            Frame.Add("_head_hurt_shot_to_right_0");
            Frame.Add("_head_hurt_shot_to_right_1");
            Frame.Add("_head_hurt_shot_to_right_2");
            Frame.Add("_head_hurt_shot_to_right_2");
            Frame.Add("_head_hurt_shot_to_right_2");
            Frame.Add("_head_hurt_shot_to_right_3");
            Frame.Add("_head_hurt_shot_to_right_4");

        // Animation: Stomped - wrapmode Once, fps 8
        Clip.Add("Stomped", "Once", 8);
            Frame.Add("_head_stomped_*").Range(0, 1);

        // Animation: Victory - wrapmode LoopSection, fps 8
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
            // Range(0, 8) gives nine frames, and LoopStart(8) repeats only the last one after the
            // first pass.
            Frame.Add("_head_victory_*").Range(0, 8);

    }
}
