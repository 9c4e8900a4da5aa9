/*
 * Builds the ElBruto torso sprite and animation definitions once for each name in skins. Define
 * walks the array in order, calling Reset and then CreateSkin for each skin. CreateSkin first
 * writes the shared Settings, then registers a SpriteCollection with its sprite groups, and then
 * an AnimationCollection. Each sprite group gets a centre anchor, no collider and four named
 * attach points. Each clip is a Clip.Add followed by the Frame chain that fills it, and triggers
 * are declared with DefineTrigger before the frames that name them. Collection names and
 * subfolders are built from the character, part and skin strings.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

/// <summary>
/// Data definition used to recreate this SpriteCollection.
/// </summary> 
public class ElBruto_Torso_DDD : tk2dDataDefinition
{
  // Character name
  public const string character = "ElBruto";

  // Character part
  public const string part = "Torso";

  // Available skins
  public string[] skins = new string[] { "Default", "Nude" };

  // Builds the definitions for every skin
  public override void Define()
  {
    // One pass per entry in skins, so the default array yields two sprite collections and two
    // animation collections. An empty array defines nothing.
    for (int i = 0; i < skins.Length; i++)
    {
      // Reset precedes every CreateSkin call, including the first. CreateSkin then sets every
      // Settings field it uses again, so each skin states its settings explicitly.
      Reset();

      // The skin is appended straight after the part with no separator, so Nude gives TorsoNude in
      // the names and folders below.
      CreateSkin(skins[i]);
    }
  }

  // Initial setup for given skin
  void CreateSkin(string skin)
  {
    #region INTIAL CONFIGURATION
    // Tool configuration
    Settings.InputPath = "Custom Assets/sprites/Characters/ElBruto/Torso";
    // Input and output share one root folder; the skin-specific subfolders are set on the
    // collection below.
    Settings.OutputPath = "Custom Assets/sprites/Characters/ElBruto/Torso";
    // These settings, apart from the two paths, are identical in all four part definitions here.
    Settings.PixelsPerMeter = 1f;
    Settings.PadAmount = 1;
    Settings.DisableTrimming = true;
    Settings.DisableRotation = true;
    Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
    Settings.Filter = FilterMode.Point;
    Settings.RemoveDuplicates = true;
    #endregion

    #region SPRITES
    // Character part SpriteCollection
    SpriteCollection sprites = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
    // For skin Nude the collection is ElBruto_TorsoNude_Sprites, reading TorsoNude/images and
    // writing TorsoNude/Resources.
    sprites.InputPath = part + skin + "/images";
    sprites.OutputPath = part + skin + "/Resources";

    // Sprite initial configuration
    Sprite
      .Add("_torso_counter_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    // Every wildcard group in this file carries the same four attach point names, all with 32, 32,
    // 0, 0. Only the idle and running frames, listed one file at a time, vary those numbers.
    Sprite
      .Add("_torso_dead_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_hurt_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    // The idle frames are registered file by file rather than through a single _torso_idle_*
    // pattern, so each one can carry its own attach point values.
    Sprite
      .Add("_torso_idle_0.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    // Across idle frames 0 to 3, the second value for Shotgun, Head and Jetpack goes 32, 33, 34,
    // 33 while Legs stays at 32, 32, so those three points move together frame by frame.
    Sprite
      .Add("_torso_idle_1.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 33, 0, 0)
      .AttachPoint("Head", 32, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 33, 0, 0);

    Sprite
      .Add("_torso_idle_2.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 34, 0, 0)
      .AttachPoint("Head", 32, 34, 0, 0)
      .AttachPoint("Jetpack", 32, 34, 0, 0);

    Sprite
      .Add("_torso_idle_3.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 33, 0, 0)
      .AttachPoint("Head", 32, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 33, 0, 0);

    Sprite
      .Add("_torso_jetpacking_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_jumping_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_melee_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    // Running frames 4 to 7 repeat the values of frames 0 to 3. Shotgun and Jetpack take second
    // values 32, 33, 32, 31. Head is one higher in both numbers: first value 33, second 33, 34,
    // 33, 32. Legs changes only on frames 3 and 7, dropping to 31.
    Sprite
      .Add("_torso_running_0.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 33, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_running_1.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 33, 0, 0)
      .AttachPoint("Head", 33, 34, 0, 0)
      .AttachPoint("Jetpack", 32, 33, 0, 0);

    Sprite
      .Add("_torso_running_2.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 33, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    // Here every point drops by one in its second value, the same as in running frame 7.
    Sprite
      .Add("_torso_running_3.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 31, 0, 0)
      .AttachPoint("Shotgun", 32, 31, 0, 0)
      .AttachPoint("Head", 33, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 31, 0, 0);

    Sprite
      .Add("_torso_running_4.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 33, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_running_5.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 33, 0, 0)
      .AttachPoint("Head", 33, 34, 0, 0)
      .AttachPoint("Jetpack", 32, 33, 0, 0);

    Sprite
      .Add("_torso_running_6.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 33, 33, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_running_7.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 31, 0, 0)
      .AttachPoint("Shotgun", 32, 31, 0, 0)
      .AttachPoint("Head", 33, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 31, 0, 0);

    Sprite
      .Add("_torso_stomped_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    Sprite
      .Add("_torso_victory_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
      .AttachPoint("Legs", 32, 32, 0, 0)
      .AttachPoint("Shotgun", 32, 32, 0, 0)
      .AttachPoint("Head", 32, 32, 0, 0)
      .AttachPoint("Jetpack", 32, 32, 0, 0);

    #endregion

    #region ANIMATIONS
    // Character part AnimationCollection
    AnimationCollection anims = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
    // Animation output goes to the same Resources subfolder as the sprites, for example
    // TorsoDefault/Resources.
    anims.OutputPath = part + skin + "/Resources";

    // The three triggers are declared ahead of the Counter clip, whose frame chain refers to each
    // of them by name.
    DefineTrigger("Counter_before", string.Empty, 32, 0f);
    DefineTrigger("Counter", string.Empty, 33, 0f);
    DefineTrigger("Counter_after", string.Empty, 34, 0f);
    Clip.Add("Counter", "Once", 12);
    // The Trigger calls come right after the Adds of counter_3, counter_4 and counter_5, pairing
    // them with Counter_before, Counter and Counter_after in that order. Frames 0 to 2 have no
    // trigger.
    Frame
      .Add("_torso_counter_0")
      .Add("_torso_counter_1")
      .Add("_torso_counter_2")
      .Add("_torso_counter_3")
      .Trigger("Counter_before")
      .Add("_torso_counter_4")
      .Trigger("Counter")
      .Add("_torso_counter_5")
      .Trigger("Counter_after");

    // Range(0, 2) covers air_0 to air_2, just as Idle's Range(0, 3) spans the four idle files
    // registered above. Counting from zero, LoopStart(2) keeps repeating air_2 after the first two
    // frames play.
    Clip.Add("Dead_left_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_torso_dead_left_air_*")
      .Range(0, 2);

    // The leading from_ground_0 frame shifts the air frames one place, so LoopStart(3) lands on
    // air_2, the same frame Dead_left_air loops from at index 2.
    Clip.Add("Dead_left_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_torso_dead_left_from_ground_0")
      .Add("_torso_dead_left_air_*")
      .Range(0, 2);
    
    // Two frames, to_ground_0 and to_ground_1. LoopStart(1) keeps repeating the second one.
    Clip.Add("Dead_left_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_torso_dead_left_to_ground_*")
      .Range(0, 1);

    Clip.Add("Dead_right_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_torso_dead_right_air_*")
      .Range(0, 2);

    Clip.Add("Dead_right_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_torso_dead_right_from_ground_0")
      .Add("_torso_dead_right_air_*")
      .Range(0, 2);
    
    Clip.Add("Dead_right_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_torso_dead_right_to_ground_*")
      .Range(0, 1);

    // Expands to the four idle frames defined one by one above, each with its own attach point
    // values.
    Clip.Add("Idle", "Loop", 8);
    Frame
      .Add("_torso_idle_*")
      .Range(0, 3);

    Clip.Add("Jetpacking", "Loop", 8);
    Frame
      .Add("_torso_jetpacking_0");

    // The jumping clips use 16 where most clips here use 8.
    Clip.Add("Jumping_asc", "LoopSection", 16)
      .LoopStart(2);
    Frame
      .Add("_torso_jumping_air_asc_*")
      .Range(0, 2);

    Clip.Add("Jumping_dsc", "LoopSection", 16)
      .LoopStart(1);
    Frame
      .Add("_torso_jumping_air_dsc_*")
      .Range(0, 1);
    
    // The clip ends on _torso_idle_0, so its last image is the idle pose rather than an impulse
    // frame.
    Clip.Add("Jumping_impulse", "Once", 16);
    Frame
      .Add("_torso_jumping_impulse_0")
      .Add("_torso_jumping_impulse_1")
      .Add("_torso_idle_0");
    
    Clip.Add("Melee", "Once", 8);
    Frame
      .Add("_torso_idle_0");

    Clip.Add("Running", "Loop", 8);
    Frame
      .Add("_torso_running_*")
      .Range(0, 7);
    
    // Frame 2 is listed three times, so it fills three of the seven slots, while frames 0, 1, 3
    // and 4 get one slot each.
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

    // Declared just before the Victory clip, whose final frame references it.
    DefineTrigger("Victory", string.Empty, 74, 0f);
    Clip.Add("Victory", "LoopSection", 8)
      .LoopStart(5);
    // victory_5 is added on its own, outside Range(0, 4), so the Victory trigger can be chained
    // after it. LoopStart(5) makes that sixth frame the one that repeats.
    Frame
      .Add("_torso_victory_*")
      .Range(0, 4)
      .Add("_torso_victory_5")
      .Trigger("Victory");
    #endregion
  }
}
