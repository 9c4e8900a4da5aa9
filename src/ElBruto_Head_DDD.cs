/*
 * Builds the ElBruto head's sprite and animation collections for each skin, using the same Define,
 * Reset, CreateSkin sequence as the Cesar definitions. Unlike those, it adds every head image
 * through one wildcard sprite with no attach points. Its animation collection defines no triggers.
 */
using System;
using UnityEngine;

public class ElBruto_Head_DDD : tk2dDataDefinition
{
    public const string character = "ElBruto";
    public const string part = "Head";

    public string[] skins = new string[] { "Default", "Nude" };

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
        Settings.InputPath = "Custom Assets/sprites/Characters/ElBruto/Head";
        Settings.OutputPath = "Custom Assets/sprites/Characters/ElBruto/Head";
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
        // part.ToLower() turns "Head" into "head", giving the pattern "_head_*.png". It matches
        // every image named by the clips below, including the burst, crouch and jumping frames.
        Sprite.Add("_" + part.ToLower() + "_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

        // AnimationCollection

        var ac = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
        ac.OutputPath = part + skin + "/Resources";
        // Burst starts at burst_1 rather than 0 and shows burst_3 twice: four frames at 12 per
        // second, a third of a second.
        Clip.Add("Burst", "Once", 12);
        Frame
            .Add("_head_burst_1")
            .Add("_head_burst_2")
            .Add("_head_burst_3")
            .Add("_head_burst_3");
        Clip.Add("Counter", "Once", 12);
        Frame
            .Add("_head_counter_*")
            .Range(0, 5);
        // Crouch plays jumping_crouch_0 and then _1, once.
        Clip.Add("Crouch", "Once", 8);
        Frame
            .Add("_head_jumping_crouch_*")
            .Range(0, 1);
        // As in the Cesar definitions, each LoopStart equals the zero-based index of the clip's
        // last frame, so only that final frame loops.
        Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_head_dead_left_air_*")
            .Range(0, 2);
        Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_head_dead_left_from_ground_0")
            .Add("_head_dead_left_air_*")
            .Range(0, 2);
        Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_head_dead_left_to_ground_*")
            .Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
        Frame
            .Add("_head_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
        Frame
            .Add("_head_dead_right_from_ground_0")
            .Add("_head_dead_right_air_*")
            .Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
        Frame
            .Add("_head_dead_right_to_ground_*")
            .Range(0, 1);
        Clip.Add("Idle", "Loop", 8);
        Frame
            .Add("_head_idle_0");
        Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
        Frame
            .Add("_head_jumping_air_asc_*")
            .Range(0, 2);
        Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
        Frame
            .Add("_head_jumping_air_dsc_*")
            .Range(0, 1);
        Clip.Add("Jumping_impulse", "Once", 16);
        Frame
            .Add("_head_jumping_impulse_*")
            .Range(0, 1);
        // Seven frames at 12 per second, with melee_2 held for four of them. This matches the
        // shotgun Melee frame for frame.
        Clip.Add("Melee", "Once", 12);
        Frame
            .Add("_head_melee_0")
            .Add("_head_melee_1")
            .Add("_head_melee_2")
            .Add("_head_melee_2")
            .Add("_head_melee_2")
            .Add("_head_melee_2")
            .Add("_head_melee_3");
        Clip.Add("Shot_left", "Once", 8);
        Frame
            .Add("_head_hurt_shot_to_left_0")
            .Add("_head_hurt_shot_to_left_1")
            .Add("_head_hurt_shot_to_left_2")
            .Add("_head_hurt_shot_to_left_2")
            .Add("_head_hurt_shot_to_left_2")
            .Add("_head_hurt_shot_to_left_3")
            .Add("_head_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8);
        Frame
            .Add("_head_hurt_shot_to_right_0")
            .Add("_head_hurt_shot_to_right_1")
            .Add("_head_hurt_shot_to_right_2")
            .Add("_head_hurt_shot_to_right_2")
            .Add("_head_hurt_shot_to_right_2")
            .Add("_head_hurt_shot_to_right_3")
            .Add("_head_hurt_shot_to_right_4");
        Clip.Add("Stomped", "Once", 8);
        Frame
            .Add("_head_stomped_*")
            .Range(0, 1);
        // Six victory frames, 0 to 5, with LoopStart(5) keeping the last one; the Cesar victory
        // clips have nine.
        Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
        Frame
            .Add("_head_victory_*")
            .Range(0, 5);
    }
}
