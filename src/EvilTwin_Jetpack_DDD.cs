/*
 * Builds the EvilTwin jetpack sprite and animation definitions once for each name in skins. Define
 * resets and then calls CreateSkin for each skin. CreateSkin sets the shared Settings, registers a
 * SpriteCollection and adds one wildcard sprite group per animation family, each with a centre
 * anchor and no collider. Only the burst and jetpacking groups carry a Light attach point. An
 * AnimationCollection follows, in which each Clip.Add is filled by the Frame chain that comes
 * after it.
 */
using System;
using UnityEngine;
using tk2dDDLNS;

/// <summary>
/// Data definition used to recreate this SpriteCollection.
/// </summary> 
public class EvilTwin_Jetpack_DDD : tk2dDataDefinition
{
  // Character name
  public const string character = "EvilTwin";

  // Character part
  public const string part = "Jetpack";

  // Available skins
  public string[] skins = new string[] { "Default", "Nude" };

  // Builds the definitions for every skin
  public override void Define()
  {
    for (int i = 0; i < skins.Length; i++)
    {
      // Reset runs ahead of each skin's CreateSkin call.
      Reset();

      CreateSkin(skins[i]);
    }
  }

  // Initial setup for given skin
  void CreateSkin(string skin)
  {
    #region INTIAL CONFIGURATION
    // Tool configuration
    Settings.InputPath = "Custom Assets/sprites/Characters/EvilTwin/Jetpack";
    Settings.OutputPath = "Custom Assets/sprites/Characters/EvilTwin/Jetpack";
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
    // Skin Nude reads JetpackNude/images and writes JetpackNude/Resources.
    sprites.InputPath = part + skin + "/images";
    sprites.OutputPath = part + skin + "/Resources";

    // Sprite initial configuration
	Sprite
	  .Add("_jetpack_burst_*.png")
	  .Anchor("MiddleCenter")
	  .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
	  .AttachPoint("Light", 27, 42, 0, 0);
	
	// From here on the groups have only an anchor and the collider setting. No attach points are
	// given.
	Sprite
      .Add("_jetpack_counter_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_dead_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_hurt_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_idle_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    // The same Light point, 27, 42, 0, 0, as the burst group, so both families share one position
    // for it.
    Sprite
      .Add("_jetpack_jetpacking_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
	  .AttachPoint("Light", 27, 42, 0, 0);

    Sprite
      .Add("_jetpack_jumping_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_melee_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_stomped_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

    Sprite
      .Add("_jetpack_victory_*.png")
      .Anchor("MiddleCenter")
      .ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
    #endregion

    #region ANIMATIONS
    // Character part AnimationCollection
    AnimationCollection anims = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
    // Written to the same Resources subfolder as the sprites.
    anims.OutputPath = part + skin + "/Resources";

    // Range(0, 4) plays burst_0 to burst_4 once at 12.
    Clip.Add("Burst", "Once", 12);
    Frame
      .Add("_jetpack_burst_*")
      .Range(0, 4);

    Clip.Add("Counter", "Once", 12);
    Frame
      .Add("_jetpack_counter_*")
      .Range(0, 5);

    Clip.Add("Dead_left_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_jetpack_dead_left_air_*")
      .Range(0, 2);

    Clip.Add("Dead_left_fromground", "LoopSection", 8)
      .LoopStart(3);
    // from_ground_0 comes first, so LoopStart(3) falls on air_2, the frame Dead_left_air loops
    // from at index 2.
    Frame
      .Add("_jetpack_dead_left_from_ground_0")
      .Add("_jetpack_dead_left_air_*")
      .Range(0, 2);

    Clip.Add("Dead_left_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_jetpack_dead_left_to_ground_*")
      .Range(0, 1);

    Clip.Add("Dead_right_air", "LoopSection", 8)
      .LoopStart(2);
    Frame
      .Add("_jetpack_dead_right_air_*")
      .Range(0, 2);

    Clip.Add("Dead_right_fromground", "LoopSection", 8)
      .LoopStart(3);
    Frame
      .Add("_jetpack_dead_right_from_ground_0")
      .Add("_jetpack_dead_right_air_*")
      .Range(0, 2);

    Clip.Add("Dead_right_toground", "LoopSection", 8)
      .LoopStart(1);
    Frame
      .Add("_jetpack_dead_right_to_ground_*")
      .Range(0, 1);

    // Unlike the other clips, Idle uses the Single mode with one frame.
    Clip.Add("Idle", "Single", 8);
    Frame
      .Add("_jetpack_idle_0");

    // Jetpacking loops over frames 0 to 3.
    Clip.Add("Jetpacking", "Loop", 8);
    Frame
      .Add("_jetpack_jetpacking_*")
      .Range(0, 3);

	// Jetpacking_Off plays frames 3 to 6 once, starting on frame 3, the last frame of the
	// Jetpacking loop.
	Clip.Add("Jetpacking_Off", "Once", 8);
	Frame
	  .Add("_jetpack_jetpacking_*")
	  .Range(3, 6);

	// Frame 2 appears three times, so it fills three of the seven slots.
	Clip.Add("Shot_left", "Once", 8);
    Frame
      .Add("_jetpack_hurt_shot_to_left_0")
      .Add("_jetpack_hurt_shot_to_left_1")
      .Add("_jetpack_hurt_shot_to_left_2")
      .Add("_jetpack_hurt_shot_to_left_2")
      .Add("_jetpack_hurt_shot_to_left_2")
      .Add("_jetpack_hurt_shot_to_left_3")
      .Add("_jetpack_hurt_shot_to_left_4");

    Clip.Add("Shot_right", "Once", 8);
    Frame
      .Add("_jetpack_hurt_shot_to_right_0")
      .Add("_jetpack_hurt_shot_to_right_1")
      .Add("_jetpack_hurt_shot_to_right_2")
      .Add("_jetpack_hurt_shot_to_right_2")
      .Add("_jetpack_hurt_shot_to_right_2")
      .Add("_jetpack_hurt_shot_to_right_3")
      .Add("_jetpack_hurt_shot_to_right_4");

    Clip.Add("Stomped", "Once", 8);
    Frame
      .Add("_jetpack_stomped_*")
      .Range(0, 1);

    // Six victory frames, 0 to 5. LoopStart(5) repeats the final one.
    Clip.Add("Victory", "LoopSection", 8)
      .LoopStart(5);
    Frame
      .Add("_jetpack_victory_*")
      .Range(0, 5);
    #endregion
  }
}
