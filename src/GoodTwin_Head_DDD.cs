/*
 * Builds a sprite collection and an animation collection for the GoodTwin head, once for each skin
 * in skins. Define calls Reset and then CreateSkin for every skin, and CreateSkin fills Settings,
 * registers the sprites and then declares the clips. The whole sprite folder is taken with one
 * wildcard and has no attach points. The clip names largely match the other body-part definitions
 * so the parts can be played together by name.
 */
using UnityEngine;
using FilterMode = UnityEngine.FilterMode;
using tk2dDDLNS;

public class GoodTwin_Head_DDD : tk2dDataDefinition
{
	public const string character = "GoodTwin";
	public const string part = "Head";
	/// <summary>
	/// Each skin adds one "GoodTwin_Head&lt;skin&gt;_Sprites" collection and one
	/// "GoodTwin_Head&lt;skin&gt;_Anims" collection.
	/// </summary>
	public string[] skins = 
	{
		"Default",
		"Nude",
	};
	
	public GoodTwin_Head_DDD()
    {
	}

#region DATA_GENERATION
	public override void Define() 
	{
		for(int k = 0; k<skins.Length; k++)
		{
			// Reset runs before each skin's CreateSkin, in the same order used by the other part
			// definitions.
			Reset();
			CreateSkin(skins[k]);
		}
	}
	
	private void CreateSkin(string skin)
	{
		Settings.InputPath        				= "Custom Assets/sprites/Characters/GoodTwin/Head";
		Settings.OutputPath       				= "Custom Assets/sprites/Characters/GoodTwin/Head";
		Settings.PixelsPerMeter   				= 1.0f;
		Settings.PadAmount        				= 1;
		Settings.DisableTrimming				= true;
		Settings.DisableRotation				= true;
		Settings.NormalGenerationMode 			= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter							= FilterMode.Point;
		Settings.RemoveDuplicates				= true;
		
		// With skin "Nude" the names become "GoodTwin_HeadNude_Sprites" and "HeadNude/images".
		SpriteCollection coll   = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
		coll.InputPath          = part + skin + "/images";
		coll.OutputPath         = part + skin + "/Resources";
		
		// part.ToLower() turns "Head" into "head", so the pattern is "_head_*.png" and covers
		// every head frame without attach points.
		Sprite.Add("_" + part.ToLower() + "_*.png"				).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		AnimationCollection anim  = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
		anim.OutputPath           = part + skin + "/Resources";

		// Burst
		Clip.Add("Burst", "Once", 12);
		// The burst frames start at 1, not 0. Frame 3 is added twice, so at 12 fps the four-frame
		// clip lasts one third of a second.
		Frame.Add("_head_burst_1").
						Add("_head_burst_2").
						Add("_head_burst_3").
						Add("_head_burst_3");

		// Counter
		Clip.Add("Counter", "Once", 12);
		// There is no trigger here, unlike the Fox torso's Counter clip, even though both run at
		// 12 fps.
		Frame.Add("_head_counter_*").Range(0, 5);

		// Crouch
		Clip.Add("Crouch", "Once", 8);
		Frame.Add("_head_jumping_crouch_*").Range(0,  1);

		// Dead
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_head_dead_left_air_*").Range(0,  2);
		// The single from_ground frame shifts the air frames by one, so LoopStart is 3 rather than
		// 2.
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_head_dead_left_from_ground_0").
						Add("_head_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_head_dead_left_to_ground_*").Range(0,  1);
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_head_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_head_dead_right_from_ground_0").
						Add("_head_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_head_dead_right_to_ground_*").Range(0,  1);
		
		// Idle
		Clip.Add("Idle", "Loop", 8);
		Frame.Add("_head_idle_0");

		// Jumping
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_head_jumping_air_asc_*").Range(0,  2);
		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		// This clip uses descending frames 0 and 1, unlike the torso and legs, which use 3 and 4.
		Frame.Add("_head_jumping_air_dsc_*").Range(0,  1);
		Clip.Add("Jumping_impulse", "Once", 16);
		Frame.Add("_head_jumping_impulse_*").Range(0,  1);
		
		// Melee
		Clip.Add("Melee", "Once", 12);
		// Frame 2 appears four times. At 12 fps it is held for one third of a second within a
		// seven-frame clip.
		Frame.Add("_head_melee_0").
						Add("_head_melee_1").
						Add("_head_melee_2").
						Add("_head_melee_2").
						Add("_head_melee_2").
						Add("_head_melee_2").
						Add("_head_melee_3");
		
		// Shot
		Clip.Add("Shot_left", "Once", 8);
		// Frame 2 is repeated three times, just as in the torso, jetpack and legs Shot clips,
		// which keeps the head in step with those parts.
		Frame.Add("_head_hurt_shot_to_left_0").
						Add("_head_hurt_shot_to_left_1").
						Add("_head_hurt_shot_to_left_2").
						Add("_head_hurt_shot_to_left_2").
						Add("_head_hurt_shot_to_left_2").
						Add("_head_hurt_shot_to_left_3").
						Add("_head_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_head_hurt_shot_to_right_0").
						Add("_head_hurt_shot_to_right_1").
						Add("_head_hurt_shot_to_right_2").
						Add("_head_hurt_shot_to_right_2").
						Add("_head_hurt_shot_to_right_2").
						Add("_head_hurt_shot_to_right_3").
						Add("_head_hurt_shot_to_right_4");

		// Stomped
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_head_stomped_*").Range(0, 1);
		
		// Victory
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_head_victory_*").Range(0, 5);
	}
#endregion
}
