/*
 * Builds the EvilTwin head sprite and animation definitions once for each name in skins. Define
 * resets and then calls CreateSkin for each skin. CreateSkin sets the shared Settings and
 * registers one SpriteCollection, whose single wildcard group covers every head image with a
 * centre anchor and no collider. It then registers an AnimationCollection of clips, each filled by
 * the Frame chain that follows it. No attach points or triggers are defined here.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

/// <summary>
/// Data definition used to recreate this SpriteCollection.
/// </summary> 
public class EvilTwin_Head_DDD : tk2dDataDefinition
{
  // Character name
  public const string character = "EvilTwin";

  // Character part
  public const string part = "Head";

  // Available skins
  public string[] skins = new string[] { "Default", "Nude" };

  // Builds the definitions for every skin
  public override void Define()
  {
    for (int i = 0; i < skins.Length; i++)
    {
      // Reset runs before each skin's CreateSkin, including the first.
      Reset();

      CreateSkin(skins[i]);
    }
  }

  // Initial setup for given skin
  void CreateSkin(string skin)
  {
    #region INTIAL CONFIGURATION
    // Tool configuration
    Settings.InputPath = "Custom Assets/sprites/Characters/EvilTwin/Head";
    Settings.OutputPath = "Custom Assets/sprites/Characters/EvilTwin/Head";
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
    // For skin Default this reads HeadDefault/images and writes HeadDefault/Resources.
    sprites.InputPath = part + skin + "/images";
    sprites.OutputPath = part + skin + "/Resources";

    // Sprite initial configuration
    Sprite
      .Add("_" + part.ToLower() + "_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
    #endregion

    #region ANIMATIONS
    // Character part AnimationCollection
    AnimationCollection anims = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
    // Animations share the sprites' Resources subfolder.
    anims.OutputPath = part + skin + "/Resources";

    // Burst starts at frame 1 rather than 0 and lists frame 3 twice, so the last image fills two
    // of the four slots.
    Clip.Add("Burst", "Once", 12);
    Frame
      .Add("_head_burst_1")
      .Add("_head_burst_2")
      .Add("_head_burst_3")
      .Add("_head_burst_3");

    // Range(0, 5) gives six counter frames, 0 to 5.
    Clip.Add("Counter", "Once", 12);
    Frame
      .Add("_head_counter_*")
      .Range(0, 5);

	// Two frames, jumping_crouch_0 and jumping_crouch_1, played once at 8.
	Clip.Add("Crouch", "Once", 8);
	Frame
		.Add("_head_jumping_crouch_*")
		.Range(0, 1);

	Clip.Add("Dead_left_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_head_dead_left_air_*")
      .Range(0, 2);

    Clip.Add("Dead_left_fromground", "LoopSection", 8)
      .LoopStart(3);
    // The from_ground_0 frame shifts the air frames by one, so LoopStart(3) lands on air_2,
    // matching Dead_left_air's LoopStart(2).
    Frame
      .Add("_head_dead_left_from_ground_0")
      .Add("_head_dead_left_air_*")
      .Range(0, 2);
    
    Clip.Add("Dead_left_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_head_dead_left_to_ground_*")
      .Range(0, 1);

    Clip.Add("Dead_right_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_head_dead_right_air_*")
      .Range(0, 2);

    Clip.Add("Dead_right_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_head_dead_right_from_ground_0")
      .Add("_head_dead_right_air_*")
      .Range(0, 2);
    
    Clip.Add("Dead_right_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_head_dead_right_to_ground_*")
      .Range(0, 1);

    // The head idles on the single frame idle_0, although the clip is set to Loop.
    Clip.Add("Idle", "Loop", 8);
    Frame
      .Add("_head_idle_0");

    Clip.Add("Jumping_asc", "LoopSection", 16)
      .LoopStart(2);
    Frame
      .Add("_head_jumping_air_asc_*")
      .Range(0, 2);

    Clip.Add("Jumping_dsc", "LoopSection", 16)
      .LoopStart(1);
    Frame
      .Add("_head_jumping_air_dsc_*")
      .Range(0, 1);
    
    Clip.Add("Jumping_impulse", "Once", 16);
    Frame
      .Add("_head_jumping_impulse_*")
      .Range(0, 1);
    
    // Frame 2 is listed four times, so the seven-slot clip dwells on it for four slots before
    // ending on frame 3.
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

    // Six frames, victory_0 to victory_5. LoopStart(5) repeats only the last one, with no trigger
    // attached.
    Clip.Add("Victory", "LoopSection", 8)
      .LoopStart(5);
    Frame
      .Add("_head_victory_*")
      .Range(0, 5);
    #endregion
  }
}
