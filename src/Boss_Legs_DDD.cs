/*
 * Builds the Boss legs' sprite and animation collections for each skin, in the same Define, Reset
 * and CreateSkin order as the other part definitions. A single wildcard takes in the legs images.
 * The clips then group those sprites by name into animations whose names, lengths and frame rates
 * largely mirror the head, jetpack and shotgun clips, such as seven frames at 8 fps for Shot_left
 * and Shot_right.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

public class Boss_Legs_DDD : tk2dDataDefinition {

    public const string character = "Boss";
    public const string part      = "Legs";

    /// <summary>
    /// Each entry adds one pair of collections. An extra entry such as "Alt" would produce
    /// Boss_LegsAlt_Sprites, read from LegsAlt/images.
    /// </summary>
    public string[] skins = { "Default" };

    public Boss_Legs_DDD() {
    }

    public override void Define() {
        for (int i = 0; i < skins.Length; ++i) {
            Reset();
            CreateSkin(skins[i]);
        }
    }

    private void CreateSkin(string skin) {

        Settings.InputPath                = "Custom Assets/sprites/Characters/Boss/Legs";
        Settings.OutputPath               = "Custom Assets/sprites/Characters/Boss/Legs";
        // A PixelsPerMeter of 1 maps one pixel to one world unit, and a padding of one pixel
        // separates the packed sprites in the atlas.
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

        // Each image matching _legs_*.png gets the MiddleCenter anchor and no collider; none gets
        // an attach point.
        Sprite.Add("_legs_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        // Animations
        AnimationCollection ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";

        // Animation: Counter - wrapmode Once, fps 12
        Clip.Add("Counter", "Once", 12);
            Frame.Add("_legs_counter_*").Range(0, 5);

        // Animation: Dead_left_air - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_legs_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_legs_dead_left_from_ground_0");
            // Four frames in all: from_ground at index 0 and the air frames at 1 to 3.
            // LoopStart(3) makes the clip repeat its last frame once it reaches it, 375 ms in.
            Frame.Add("_legs_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_legs_dead_left_to_ground_*").Range(0, 1);

        // Animation: Dead_right - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_legs_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_legs_dead_right_from_ground_0");
            Frame.Add("_legs_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_legs_dead_right_to_ground_*").Range(0, 1);

        // Animation: Idle - wrapmode Single, fps 8
        Clip.Add("Idle", "Single", 8);
            Frame.Add("_legs_idle_0");

        // Animation: Jetpacking - wrapmode Loop, fps 8
        Clip.Add("Jetpacking", "Loop", 8);
            // Unlike the jetpack's four-frame Jetpacking loop, the legs hold the single
            // jetpacking_0 pose for the whole clip.
            Frame.Add("_legs_jetpacking_0");

        // Animation: Jumping_asc - wrapmode LoopSection, fps 16
        Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
            // At 16 fps each frame lasts 62.5 ms. The three ascent frames reach index 2 after 125
            // ms, and LoopStart(2) then repeats that frame.
            Frame.Add("_legs_jumping_air_asc_*").Range(0, 2);

        // Animation: Jumping_dsc - wrapmode LoopSection, fps 16
        Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
            // Two descent frames, indices 0 and 1, with LoopStart(1) holding the second.
            Frame.Add("_legs_jumping_air_dsc_*").Range(0, 1);

        // Animation: Jumping_impulse - wrapmode Once, fps 16
        Clip.Add("Jumping_impulse", "Once", 16);
            Frame.Add("_legs_jumping_impulse_*").Range(0, 1);

        // Animation: Run - wrapmode Loop, fps 8
        Clip.Add("Running", "Loop", 8);
            Frame.Add("_legs_running_0");

        // Animation: Shot_left - wrapmode Once, fps 8
        Clip.Add("Shot_left", "Once", 8);
            // hurt_shot_to_left_2 is listed three times, so it holds for 375 ms of this 875 ms
            // clip.
            Frame.Add("_legs_hurt_shot_to_left_0");
            Frame.Add("_legs_hurt_shot_to_left_1");
            Frame.Add("_legs_hurt_shot_to_left_2");
            Frame.Add("_legs_hurt_shot_to_left_2");
            Frame.Add("_legs_hurt_shot_to_left_2");
            Frame.Add("_legs_hurt_shot_to_left_3");
            Frame.Add("_legs_hurt_shot_to_left_4");

        // Animation: Shot_right - wrapmode Once, fps 8
        Clip.Add("Shot_right", "Once", 8);
            Frame.Add("_legs_hurt_shot_to_right_0");
            Frame.Add("_legs_hurt_shot_to_right_1");
            Frame.Add("_legs_hurt_shot_to_right_2");
            Frame.Add("_legs_hurt_shot_to_right_2");
            Frame.Add("_legs_hurt_shot_to_right_2");
            Frame.Add("_legs_hurt_shot_to_right_3");
            Frame.Add("_legs_hurt_shot_to_right_4");

        // Animation: Stomped - wrapmode Once, fps 8
        Clip.Add("Stomped", "Once", 8);
            Frame.Add("_legs_stomped_*").Range(0, 1);

        // Animation: Victory - wrapmode LoopSection, fps 8
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
            // Range(0, 8) spans nine frames, and LoopStart(8) repeats index 8, the final frame.
            Frame.Add("_legs_victory_*").Range(0, 8);

    }
}
