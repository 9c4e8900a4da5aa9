/*
 * Builds the Boss shotgun's sprite and animation collections for each skin, in the same Define,
 * Reset and CreateSkin order as the other parts. Unlike the others, it lists almost every image on
 * its own line so each frame can carry its own Super attach point coordinates. The clips then
 * arrange those sprites into animations, and the Fire and Melee clips also tag frames with named
 * triggers. Each trigger is set up by DefineTrigger before the frames that name it.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

public class Boss_Shotgun_DDD : tk2dDataDefinition {

    public const string character = "Boss";
    public const string part      = "Shotgun";

    /// <summary>
    /// With the lone Default entry, the collections come out as Boss_ShotgunDefault_Sprites and
    /// Boss_ShotgunDefault_Anims, both written to ShotgunDefault/Resources.
    /// </summary>
    public string[] skins = { "Default" };

    public Boss_Shotgun_DDD() {
    }

    public override void Define() {
        for (int i = 0; i < skins.Length; ++i) {
            Reset();
            CreateSkin(skins[i]);
        }
    }

    private void CreateSkin(string skin) {

        Settings.InputPath                = "Custom Assets/sprites/Characters/Boss/Shotgun";
        Settings.OutputPath               = "Custom Assets/sprites/Characters/Boss/Shotgun";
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

        // Each counter image gets its own Super point, so a single pattern line would not do.
        // counter_0 and counter_5 share (38, 21), while the middle frames sit around (26, 9 to
        // 13). A pattern with AttachPoint, as in the jetpack file, gives every matched image the
        // same point.
        Sprite.Add("_shotgun_counter_0.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,21);
        Sprite.Add("_shotgun_counter_1.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",26,13);
        Sprite.Add("_shotgun_counter_2.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",26,10);
        Sprite.Add("_shotgun_counter_3.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",26,9);
        Sprite.Add("_shotgun_counter_4.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",26,10);
        Sprite.Add("_shotgun_counter_5.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,21);
        // The dead images are the only group taken by wildcard and the only one with no Super
        // point. They cover the dead_*_air, from_ground and to_ground frames used below.
        Sprite.Add("_shotgun_dead_*.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        // Across the six fire frames, Super stays at y 35 while x moves between 43 and 46.
        Sprite.Add("_shotgun_fire_0.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",44,35);
        Sprite.Add("_shotgun_fire_1.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",43,35);
        Sprite.Add("_shotgun_fire_2.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,35);
        Sprite.Add("_shotgun_fire_3.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",46,35);
        Sprite.Add("_shotgun_fire_4.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",46,35);
        Sprite.Add("_shotgun_fire_5.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",46,35);
        // The left and right hurt sets differ only in their first two points; frames 2 to 4 use
        // the same coordinates in both.
        Sprite.Add("_shotgun_hurt_shot_to_left_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",41,27);
        Sprite.Add("_shotgun_hurt_shot_to_left_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",29,20);
        Sprite.Add("_shotgun_hurt_shot_to_left_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,37);
        Sprite.Add("_shotgun_hurt_shot_to_left_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,38);
        Sprite.Add("_shotgun_hurt_shot_to_left_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,37);
        Sprite.Add("_shotgun_hurt_shot_to_right_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",42,26);
        Sprite.Add("_shotgun_hurt_shot_to_right_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",29,22);
        Sprite.Add("_shotgun_hurt_shot_to_right_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,37);
        Sprite.Add("_shotgun_hurt_shot_to_right_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,38);
        Sprite.Add("_shotgun_hurt_shot_to_right_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,37);
        Sprite.Add("_shotgun_idle_0.png"            ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,34);
        Sprite.Add("_shotgun_running_0.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,34);
        Sprite.Add("_shotgun_melee_0.png"           ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",40,24);
        Sprite.Add("_shotgun_melee_1.png"           ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",17,20);
        // melee_2 is the only sprite with a second point, Impact at (43, 35). It is also the frame
        // the Melee clip tags with Melee_hit.
        Sprite.Add("_shotgun_melee_2.png"           ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",30,27).AttachPoint("Impact",43,35);
        Sprite.Add("_shotgun_melee_3.png"           ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",42,26);
        Sprite.Add("_shotgun_stomped_0.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",45,36);
        Sprite.Add("_shotgun_stomped_1.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",44,41);
        // victory_0 to victory_8 are nine sprites, the set the Victory clip's Range(0, 8) draws
        // on. From victory_3 onward, Super stays at (38, 27).
        Sprite.Add("_shotgun_victory_0.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",43,34);
        Sprite.Add("_shotgun_victory_1.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",43,35);
        Sprite.Add("_shotgun_victory_2.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",43,36);
        Sprite.Add("_shotgun_victory_3.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);
        Sprite.Add("_shotgun_victory_4.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);
        Sprite.Add("_shotgun_victory_5.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);
        Sprite.Add("_shotgun_victory_6.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);
        Sprite.Add("_shotgun_victory_7.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);
        Sprite.Add("_shotgun_victory_8.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super",38,27);

        // Animations
        AnimationCollection ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";

        // Animation: Counter - wrapmode Once, fps 12
        Clip.Add("Counter", "Once", 12);
            // Range(0, 5) covers the six counter sprites declared one by one above, and at 12 fps
            // the clip lasts 500 ms.
            Frame.Add("_shotgun_counter_*").Range(0, 5);

        // Animation: Dead_left_air - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
            // Each LoopSection clip in this file sets LoopStart to its final index, so after one
            // pass only the last frame repeats. With three air frames, that index is 2.
            Frame.Add("_shotgun_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_shotgun_dead_left_from_ground_0");
            // from_ground_0 occupies index 0 and pushes the air frames to indices 1 to 3, hence
            // LoopStart(3).
            Frame.Add("_shotgun_dead_left_air_*").Range(0, 2);

        // Animation: Dead_left_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_shotgun_dead_left_to_ground_*").Range(0, 1);

        // Animation: Dead_right - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
            Frame.Add("_shotgun_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_fromground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
            Frame.Add("_shotgun_dead_right_from_ground_0");
            Frame.Add("_shotgun_dead_right_air_*").Range(0, 2);

        // Animation: Dead_right_toground - wrapmode LoopSection, fps 8
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
            Frame.Add("_shotgun_dead_right_to_ground_*").Range(0, 1);

        // Animation: Fire - wrapmode Once, fps 20
        DefineTrigger("Fire_shot",      string.Empty, 0, 0.0f);
        // Both Fire triggers are registered before the Fire clip that names them. Frame.Trigger
        // refers to a trigger only by this string, so the two spellings have to match exactly.
        DefineTrigger("Fire_shell",     string.Empty, 1, 0.0f);

        // At 20 fps each of the nine frames lasts 50 ms, so one shot plays for 450 ms. fire_4 and
        // fire_5 are repeated to hold those poses without extra images.
        Clip.Add("Fire", "Once", 20);
            // Fire_shot is attached to index 0, so it coincides with the first frame of the clip.
            Frame.Add("_shotgun_fire_0").Trigger("Fire_shot");
            Frame.Add("_shotgun_fire_1");
            Frame.Add("_shotgun_fire_2");
            Frame.Add("_shotgun_fire_3");
            Frame.Add("_shotgun_fire_4");
            Frame.Add("_shotgun_fire_4");
            Frame.Add("_shotgun_fire_5");
            // Fire_shell sits on index 7, the second of three fire_5 frames. That is 350 ms after
            // the clip starts and 100 ms before it ends.
            Frame.Add("_shotgun_fire_5").Trigger("Fire_shell");
            Frame.Add("_shotgun_fire_5");

        // Animation: Idle - wrapmode Loop, fps 8
        Clip.Add("Idle", "Loop", 8);
            // Idle and Running each loop a single sprite, and both sprites share Super at (45,
            // 34).
            Frame.Add("_shotgun_idle_0");

        // Animation: Running - wrapmode Loop, fps 8
        Clip.Add("Running", "Loop", 8);
            Frame.Add("_shotgun_running_0");

        // Animation: Melee - wrapmode Once, fps 12
        DefineTrigger("Melee_start", string.Empty, 65, 0.0f);
        // Melee_start and Melee_hit are registered ahead of the Melee clip, the same way as the
        // Fire triggers.
        DefineTrigger("Melee_hit", string.Empty, 66, 0.0f);

        Clip.Add("Melee", "Once", 12);
            Frame.Add("_shotgun_melee_0").Trigger("Melee_start");
            Frame.Add("_shotgun_melee_1");
            // Melee_start marks index 0. Melee_hit lands on index 2, about 167 ms in, on the
            // melee_2 sprite that also carries the Impact point. melee_2 then holds for four
            // frames, about 333 ms, before melee_3. The head's Melee clip uses the same
            // seven-frame order at 12 fps.
            Frame.Add("_shotgun_melee_2").Trigger("Melee_hit");
            Frame.Add("_shotgun_melee_2");
            Frame.Add("_shotgun_melee_2");
            Frame.Add("_shotgun_melee_2");
            Frame.Add("_shotgun_melee_3");


        // Animation: Shot_left - wrapmode Once, fps 8
        Clip.Add("Shot_left", "Once", 8);
            // The shotgun's Shot_left shows hurt_shot_to_left_2 for three frames, 375 ms at 8 fps.
            // This matches the head, jetpack and legs clips of the same name frame for frame.
            Frame.Add("_shotgun_hurt_shot_to_left_0");
            Frame.Add("_shotgun_hurt_shot_to_left_1");
            Frame.Add("_shotgun_hurt_shot_to_left_2");
            Frame.Add("_shotgun_hurt_shot_to_left_2");
            Frame.Add("_shotgun_hurt_shot_to_left_2");
            Frame.Add("_shotgun_hurt_shot_to_left_3");
            Frame.Add("_shotgun_hurt_shot_to_left_4");

        // Animation: Shot_right - wrapmode Once, fps 8
        Clip.Add("Shot_right", "Once", 8);
            // Shot_right mirrors Shot_left in order and timing; its sprites differ only in the
            // Super points of the first two frames.
            Frame.Add("_shotgun_hurt_shot_to_right_0");
            Frame.Add("_shotgun_hurt_shot_to_right_1");
            Frame.Add("_shotgun_hurt_shot_to_right_2");
            Frame.Add("_shotgun_hurt_shot_to_right_2");
            Frame.Add("_shotgun_hurt_shot_to_right_2");
            Frame.Add("_shotgun_hurt_shot_to_right_3");
            Frame.Add("_shotgun_hurt_shot_to_right_4");

        // Animation: Stomped - wrapmode Once, fps 8
        Clip.Add("Stomped", "Once", 8);
            // Range(0, 1) takes both stomped sprites, whose Super points (45, 36) and (44, 41) are
            // set above. At 8 fps the clip lasts 250 ms.
            Frame.Add("_shotgun_stomped_*").Range(0, 1);

        // Animation: Victory - wrapmode LoopSection, fps 8
        Clip.Add("Victory", "LoopSection", 8).LoopStart(8);
            // Nine victory frames with LoopStart(8): the clip reaches victory_8 after 1 s and then
            // keeps repeating it.
            Frame.Add("_shotgun_victory_*").Range(0, 8);

    }
}
