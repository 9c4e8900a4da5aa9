/*
 * Builds the EvilTwin legs sprite and animation definitions once for each name in skins. Define
 * resets and then calls CreateSkin for each skin. CreateSkin sets the shared Settings, registers a
 * SpriteCollection with one wildcard group for all leg images, and then fills an
 * AnimationCollection. In it, each Clip.Add is followed by the Frame chain that supplies its
 * images.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

/// <summary>
/// Data definition used to recreate this SpriteCollection.
/// </summary> 
public class EvilTwin_Legs_DDD : tk2dDataDefinition
{
  // Character name
  public const string character = "EvilTwin";

  // Character part
  public const string part = "Legs";

  // Available skins
  public string[] skins = new string[] { "Default", "Nude" };

  // Builds the definitions for every skin
  public override void Define()
  {
    for (int i = 0; i < skins.Length; i++)
    {
      // Reset precedes every CreateSkin, including the first skin's.
      Reset();

      CreateSkin(skins[i]);
    }
  }

  // Initial setup for given skin
  void CreateSkin(string skin)
  {
    #region INTIAL CONFIGURATION
    // Tool configuration
    Settings.InputPath = "Custom Assets/sprites/Characters/EvilTwin/Legs";
    Settings.OutputPath = "Custom Assets/sprites/Characters/EvilTwin/Legs";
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
    sprites.InputPath = part + skin + "/images";
    sprites.OutputPath = part + skin + "/Resources";

    // A single _legs_*.png pattern registers every leg image with the same anchor and collider
    // setting and no attach points.
    Sprite.Add("_legs_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
    #endregion

    #region ANIMATIONS
    // Character part AnimationCollection
    AnimationCollection anims = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
    // Skin Default writes to LegsDefault/Resources, the same folder as its sprites.
    anims.OutputPath = part + skin + "/Resources";

    // Six counter frames, 0 to 5, played once at 12.
    Clip.Add("Counter", "Once", 12);
    Frame
      .Add("_legs_counter_*")
      .Range(0, 5);

    Clip.Add("Dead_left_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_legs_dead_left_air_*")
      .Range(0, 2);

    Clip.Add("Dead_left_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_legs_dead_left_from_ground_0")
      .Add("_legs_dead_left_air_*")
      .Range(0, 2);
    
    Clip.Add("Dead_left_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_legs_dead_left_to_ground_*")
      .Range(0, 1);

    Clip.Add("Dead_right_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_legs_dead_right_air_*")
      .Range(0, 2);

    Clip.Add("Dead_right_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_legs_dead_right_from_ground_0")
      .Add("_legs_dead_right_air_*")
      .Range(0, 2);
    
    Clip.Add("Dead_right_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_legs_dead_right_to_ground_*")
      .Range(0, 1);

    // Idle uses Single with the one frame idle_0.
    Clip.Add("Idle", "Single", 8);
    Frame
      .Add("_legs_idle_0");

    // Jetpacking loops a single frame, jetpacking_0.
    Clip.Add("Jetpacking", "Loop", 8);
    Frame
      .Add("_legs_jetpacking_0");

    Clip.Add("Jumping_asc", "LoopSection", 16)
      .LoopStart(2);
    Frame
      .Add("_legs_jumping_air_asc_*")
      .Range(0, 2);

    // This clip takes descent frames 3 and 4, not 0 and 1 as in the head, and LoopStart(1) repeats
    // frame 4.
    Clip.Add("Jumping_dsc", "LoopSection", 16)
      .LoopStart(1);
    Frame
      .Add("_legs_jumping_air_dsc_*")
      .Range(3, 4);
    
    Clip.Add("Jumping_impulse", "Once", 16);
    Frame
      .Add("_legs_jumping_impulse_*")
      .Range(0, 1);

    // Range(0, 7) yields eight running frames, 0 to 7.
    Clip.Add("Running", "Loop", 8);
    Frame
      .Add("_legs_running_*")
      .Range(0, 7);
    
    // Frame 2 is held for three of the seven slots.
    Clip.Add("Shot_left", "Once", 8);
    Frame
      .Add("_legs_hurt_shot_to_left_0")
      .Add("_legs_hurt_shot_to_left_1")
      .Add("_legs_hurt_shot_to_left_2")
      .Add("_legs_hurt_shot_to_left_2")
      .Add("_legs_hurt_shot_to_left_2")
      .Add("_legs_hurt_shot_to_left_3")
      .Add("_legs_hurt_shot_to_left_4");
    
    Clip.Add("Shot_right", "Once", 8);
    Frame
      .Add("_legs_hurt_shot_to_right_0")
      .Add("_legs_hurt_shot_to_right_1")
      .Add("_legs_hurt_shot_to_right_2")
      .Add("_legs_hurt_shot_to_right_2")
      .Add("_legs_hurt_shot_to_right_2")
      .Add("_legs_hurt_shot_to_right_3")
      .Add("_legs_hurt_shot_to_right_4");

    Clip.Add("Stomped", "Once", 8);
    Frame
      .Add("_legs_stomped_*")
      .Range(0, 1);

    // Six frames, 0 to 5. LoopStart(5) keeps repeating victory_5.
    Clip.Add("Victory", "LoopSection", 8)
      .LoopStart(5);
    Frame
      .Add("_legs_victory_*")
      .Range(0, 5);
    #endregion
  }
}
