/*
 * Builds, for each skin, the sprites and animation clips of the EvilTwin torso in a fixed order:
 * Reset, shared Settings, a sprite collection and its sprites, then an animation collection and
 * its clips. Every torso sprite carries four attach points, Legs, Shotgun, Head and Jetpack, whose
 * coordinates shift only on the idle and running frames. The Counter and Victory clips carry
 * triggers, each defined with DefineTrigger before the clip that uses it.
 */
using UnityEngine;

public class EvilTwin_Torso_DDD : tk2dDataDefinition
{
    public const string character = "EvilTwin";
    public const string part = "Torso";
    /// <summary>
    /// One collection pair is built per name, so Default and Nude each get their own input and
    /// output folders.
    /// </summary>
    public string[] skins = new string[] { "Default", "Nude" };
    
    
    public override void Define()
    {
        // Each pass calls Reset before CreateSkin, so the second skin does not build on top of the
        // first skin's definitions.
        for (int i = 0; i < skins.Length; i++)
        {
            Reset();
            CreateSkin(skins[i]);
        }
    }
    
    
    private void CreateSkin(string skin)
    {
        
        
        
        Settings.InputPath = "Custom Assets/sprites/Characters/EvilTwin/Torso";
        Settings.OutputPath = "Custom Assets/sprites/Characters/EvilTwin/Torso";
        Settings.PixelsPerMeter = 1.000000f;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = FilterMode.Point;
        Settings.RemoveDuplicates = true;
        // Skin Default gives EvilTwin_TorsoDefault_Sprites, which reads from TorsoDefault/images
        // and writes to TorsoDefault/Resources.
        var col = SpriteCollection.Add("EvilTwin_Torso" + skin + "_Sprites");
        col.InputPath = part + skin + "/images";
        col.OutputPath = part + skin + "/Resources";
        
        // Each torso sprite gets the same four named points. On the wildcard sets (counter, dead,
        // hurt, jetpacking, jumping, melee, stomped, victory), all four sit at 32, 32 for every
        // image in the set.
        Sprite.Add("_torso_counter_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_hurt_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        // Across idle_0 to idle_3, the Shotgun, Head and Jetpack points run 32, 33, 34, 33 in y
        // while Legs stays at 32. These three points therefore shift together over the four-frame
        // Idle clip.
        Sprite.Add("_torso_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_idle_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 33, 0, 0.000000f).AttachPoint("Head", 32, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 33, 0, 0.000000f);
        Sprite.Add("_torso_idle_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 34, 0, 0.000000f).AttachPoint("Head", 32, 34, 0, 0.000000f).AttachPoint("Jetpack", 32, 34, 0, 0.000000f);
        Sprite.Add("_torso_idle_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 33, 0, 0.000000f).AttachPoint("Head", 32, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 33, 0, 0.000000f);
        Sprite.Add("_torso_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_jumping_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_melee_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        // Running keeps Head at x 33 on every frame, and its y runs 33, 34, 33, 32 twice over the
        // eight frames. Shotgun and Jetpack follow one lower (32, 33, 32, 31), and Legs drops to
        // 31 only on frames 3 and 7.
        Sprite.Add("_torso_running_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 33, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_running_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 33, 0, 0.000000f).AttachPoint("Head", 33, 34, 0, 0.000000f).AttachPoint("Jetpack", 32, 33, 0, 0.000000f);
        Sprite.Add("_torso_running_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 33, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_running_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31, 0, 0.000000f).AttachPoint("Shotgun", 32, 31, 0, 0.000000f).AttachPoint("Head", 33, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 31, 0, 0.000000f);
        Sprite.Add("_torso_running_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 33, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_running_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 33, 0, 0.000000f).AttachPoint("Head", 33, 34, 0, 0.000000f).AttachPoint("Jetpack", 32, 33, 0, 0.000000f);
        Sprite.Add("_torso_running_6.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 33, 33, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_running_7.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31, 0, 0.000000f).AttachPoint("Shotgun", 32, 31, 0, 0.000000f).AttachPoint("Head", 33, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 31, 0, 0.000000f);
        Sprite.Add("_torso_stomped_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        Sprite.Add("_torso_victory_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32, 0, 0.000000f).AttachPoint("Shotgun", 32, 32, 0, 0.000000f).AttachPoint("Head", 32, 32, 0, 0.000000f).AttachPoint("Jetpack", 32, 32, 0, 0.000000f);
        
        
        // Skin Nude writes its animations to TorsoNude/Resources, beside its sprites.
        var anim = AnimationCollection.Add("EvilTwin_Torso" + skin + "_Anims");
        anim.OutputPath = part + skin + "/Resources";
        
        
        // These three triggers are defined here so the Counter clip below can mark its last three
        // frames with them.
        DefineTrigger("Counter_before", string.Empty, 32, 0.000000f);
        DefineTrigger("Counter", string.Empty, 33, 0.000000f);
        DefineTrigger("Counter_after", string.Empty, 34, 0.000000f);
        Clip.Add("Counter", "Once", 12.000000f);
        // Six frames at 12 fps take 0.5 s, the same frame count and rate as the shotgun's Counter
        // clip. Counter_before marks counter_3, Counter marks counter_4 and Counter_after marks
        // counter_5, starting at 3/12, 4/12 and 5/12 s.
        Frame.Add("_torso_counter_0").Add("_torso_counter_1").Add("_torso_counter_2").Add("_torso_counter_3").Trigger("Counter_before").Add("_torso_counter_4").Trigger("Counter").Add("_torso_counter_5").Trigger("Counter_after");
        // The dead clips match the shotgun's in rate, frame ranges and LoopStart, using torso
        // sprite names. In each clip the last frame is the one that loops.
        Clip.Add("Dead_left_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_torso_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_fromground", "LoopSection", 8.000000f).LoopStart(3);
        Frame.Add("_torso_dead_left_from_ground_0").Add("_torso_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_torso_dead_left_to_ground_*").Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_torso_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8.000000f).LoopStart(3);
        Frame.Add("_torso_dead_right_from_ground_0").Add("_torso_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_torso_dead_right_to_ground_*").Range(0, 1);
        Clip.Add("Idle", "Loop", 8.000000f);
        // Four frames at 8 fps give 0.5 s per loop, using the idle sprites whose attach points
        // shift per frame.
        Frame.Add("_torso_idle_*").Range(0, 3);
        Clip.Add("Jetpacking", "Loop", 8.000000f);
        Frame.Add("_torso_jetpacking_0");
        // Both jump clips run at 16 fps and loop only their last frame: asc has frames 0 to 2 with
        // LoopStart(2), and dsc has frames 0 to 1 with LoopStart(1).
        Clip.Add("Jumping_asc", "LoopSection", 16.000000f).LoopStart(2);
        Frame.Add("_torso_jumping_air_asc_*").Range(0, 2);
        Clip.Add("Jumping_dsc", "LoopSection", 16.000000f).LoopStart(1);
        Frame.Add("_torso_jumping_air_dsc_*").Range(0, 1);
        Clip.Add("Jumping_impulse", "Once", 16.000000f);
        // The clip ends on idle_0, so after the two impulse frames the torso shows its idle pose.
        // Three frames at 16 fps last about 0.19 s.
        Frame.Add("_torso_jumping_impulse_0").Add("_torso_jumping_impulse_1").Add("_torso_idle_0");
        Clip.Add("Melee", "Once", 8.000000f);
        // A single idle_0 frame played once, so the torso keeps its idle pose for Melee.
        Frame.Add("_torso_idle_0");
        Clip.Add("Running", "Loop", 8.000000f);
        // Eight frames at 8 fps give one second per loop.
        Frame.Add("_torso_running_*").Range(0, 7);
        Clip.Add("Shot_left", "Once", 8.000000f);
        // Seven frames at 8 fps, with frame 2 held three times, the same layout as the shotgun's
        // Shot clips.
        Frame.Add("_torso_hurt_shot_to_left_0").Add("_torso_hurt_shot_to_left_1").Add("_torso_hurt_shot_to_left_2").Add("_torso_hurt_shot_to_left_2").Add("_torso_hurt_shot_to_left_2").Add("_torso_hurt_shot_to_left_3").Add("_torso_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8.000000f);
        Frame.Add("_torso_hurt_shot_to_right_0").Add("_torso_hurt_shot_to_right_1").Add("_torso_hurt_shot_to_right_2").Add("_torso_hurt_shot_to_right_2").Add("_torso_hurt_shot_to_right_2").Add("_torso_hurt_shot_to_right_3").Add("_torso_hurt_shot_to_right_4");
        Clip.Add("Stomped", "Once", 8.000000f);
        Frame.Add("_torso_stomped_*").Range(0, 1);
        DefineTrigger("Victory", string.Empty, 74, 0.000000f);
        Clip.Add("Victory", "LoopSection", 8.000000f).LoopStart(5);
        // Frames 0 to 4 come from the wildcard, and victory_5 is added on its own so Trigger can
        // mark it. LoopStart(5) makes victory_5, the sixth frame, the looped one, starting at 5/8
        // s.
        Frame.Add("_torso_victory_*").Range(0, 4).Add("_torso_victory_5").Trigger("Victory");
    }
}
