/*
 * Builds the Fox head's sprites and animation clips once per skin, in the same order as the torso
 * and shotgun parts: Reset, Settings, sprite collection, then animation collection. A single
 * wildcard registers every head image, with no attach points, and the clips below pick their
 * frames from it by name.
 */
using UnityEngine;

public class Fox_Head_DDD : tk2dDataDefinition
{
    public const string character = "Fox";
    public const string part = "Head";
    public string[] skins = new string[] { "Default", "Nude" };
    
    
    public override void Define()
    {
        // Reset runs before each CreateSkin. Skin Nude gives Fox_HeadNude_Sprites, which reads
        // from HeadNude/images.
        for (int i = 0; i < skins.Length; i++)
        {
            Reset();
            CreateSkin(skins[i]);
        }
    }
    
    
    private void CreateSkin(string skin)
    {
        
        
        
        Settings.InputPath = "Custom Assets/sprites/Characters/Fox/Head";
        Settings.OutputPath = "Custom Assets/sprites/Characters/Fox/Head";
        Settings.PixelsPerMeter = 1.000000f;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = FilterMode.Point;
        Settings.RemoveDuplicates = true;
        var col = SpriteCollection.Add("Fox_Head" + skin + "_Sprites");
        col.InputPath = part + skin + "/images";
        col.OutputPath = part + skin + "/Resources";
        
        // part.ToLower() turns Head into head, so the pattern is _head_*.png. That one wildcard
        // covers every _head_ frame name used by the clips below.
        Sprite.Add("_" + part.ToLower() + "_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        
        
        var anim = AnimationCollection.Add("Fox_Head" + skin + "_Anims");
        anim.OutputPath = part + skin + "/Resources";
        
        
        Clip.Add("Burst", "Once", 12.000000f);
        // Burst starts at burst_1, not 0, and repeats burst_3, giving four frames at 12 fps.
        Frame.Add("_head_burst_1").Add("_head_burst_2").Add("_head_burst_3").Add("_head_burst_3");
        Clip.Add("Counter", "Once", 12.000000f);
        Frame.Add("_head_counter_*").Range(0, 5);
        Clip.Add("Crouch", "Once", 8.000000f);
        Frame.Add("_head_jumping_crouch_*").Range(0, 1);
        Clip.Add("Dead_left_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_head_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_fromground", "LoopSection", 8.000000f).LoopStart(3);
        Frame.Add("_head_dead_left_from_ground_0").Add("_head_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_head_dead_left_to_ground_*").Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_head_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8.000000f).LoopStart(3);
        Frame.Add("_head_dead_right_from_ground_0").Add("_head_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_head_dead_right_to_ground_*").Range(0, 1);
        Clip.Add("Idle", "Loop", 8.000000f);
        Frame.Add("_head_idle_0");
        Clip.Add("Jumping_asc", "LoopSection", 16.000000f).LoopStart(2);
        Frame.Add("_head_jumping_air_asc_*").Range(0, 2);
        Clip.Add("Jumping_dsc", "LoopSection", 16.000000f).LoopStart(1);
        // The descent uses frames 3 and 4 of the air_dsc set, not 0 and 1. LoopStart(1) loops the
        // second of them, air_dsc_4.
        Frame.Add("_head_jumping_air_dsc_*").Range(3, 4);
        Clip.Add("Jumping_impulse", "Once", 16.000000f);
        Frame.Add("_head_jumping_impulse_*").Range(0, 1);
        Clip.Add("Melee", "Once", 12.000000f);
        // Seven frames at 12 fps with melee_2 shown four times in a row, the same length as the
        // shotgun's Melee clip.
        Frame.Add("_head_melee_0").Add("_head_melee_1").Add("_head_melee_2").Add("_head_melee_2").Add("_head_melee_2").Add("_head_melee_2").Add("_head_melee_3");
        Clip.Add("Shot_left", "Once", 8.000000f);
        Frame.Add("_head_hurt_shot_to_left_0").Add("_head_hurt_shot_to_left_1").Add("_head_hurt_shot_to_left_2").Add("_head_hurt_shot_to_left_2").Add("_head_hurt_shot_to_left_2").Add("_head_hurt_shot_to_left_3").Add("_head_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8.000000f);
        Frame.Add("_head_hurt_shot_to_right_0").Add("_head_hurt_shot_to_right_1").Add("_head_hurt_shot_to_right_2").Add("_head_hurt_shot_to_right_2").Add("_head_hurt_shot_to_right_2").Add("_head_hurt_shot_to_right_3").Add("_head_hurt_shot_to_right_4");
        Clip.Add("Stomped", "Once", 8.000000f);
        Frame.Add("_head_stomped_*").Range(0, 1);
        Clip.Add("Victory", "LoopSection", 8.000000f).LoopStart(8);
        // Nine frames, 0 to 8, at 8 fps. LoopStart(8) holds victory_8, which is reached after 1 s.
        Frame.Add("_head_victory_*").Range(0, 8);
    }
}
