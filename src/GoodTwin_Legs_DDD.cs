/*
 * Builds the GoodTwin legs' sprite collection and animation collection for each skin, following
 * the same Reset and CreateSkin sequence as the other part definitions. All leg frames are
 * registered with a single "_legs_*.png" pattern and no attach points. The clips then pick frames
 * by name, with ranges applied to wildcard names. Most clip names match those of the other parts.
 */
using UnityEngine;
using FilterMode = UnityEngine.FilterMode;
using tk2dDDLNS;

public class GoodTwin_Legs_DDD : tk2dDataDefinition
{
	public const string character = "GoodTwin";
	public const string part = "Legs";
	/// <summary>
	/// Each skin yields "GoodTwin_Legs&lt;skin&gt;_Sprites" and "GoodTwin_Legs&lt;skin&gt;_Anims",
	/// built from "Legs&lt;skin&gt;/images".
	/// </summary>
	public string[] skins = 
	{
		"Default",
		"Nude",
	};
	
	public GoodTwin_Legs_DDD()
    {
	}

#region DATA_GENERATION
	public override void Define()
	{
		for(int k = 0; k<skins.Length; k++)
		{
			// Reset precedes each CreateSkin call, so skins are handled strictly one after
			// another.
			Reset();
			CreateSkin(skins[k]);
		}
	}
	
	private void CreateSkin(string skin)
	{
		Settings.InputPath        				= "Custom Assets/sprites/Characters/GoodTwin/Legs";
		Settings.OutputPath       				= "Custom Assets/sprites/Characters/GoodTwin/Legs";
		Settings.PixelsPerMeter   				= 1.0f;
		Settings.PadAmount        				= 1;
		Settings.DisableTrimming				= true;
		Settings.DisableRotation				= true;
		Settings.NormalGenerationMode 			= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter							= FilterMode.Point;
		Settings.RemoveDuplicates				= true;

		// With skin "Nude" this gives "GoodTwin_LegsNude_Sprites" and the output folder
		// "LegsNude/Resources".
		SpriteCollection coll   = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
		coll.InputPath          = part + skin + "/images";
		coll.OutputPath         = part + skin + "/Resources";
		
		// One wildcard covers every leg frame, so any new file matching "_legs_*.png" in the
		// images folder becomes a sprite.
		Sprite.Add("_legs_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		AnimationCollection anim  = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
		anim.OutputPath           = part + skin + "/Resources";
		
		// Six counter frames at 12 fps last 0.5 s, matching the head's and jetpack's Counter
		// clips.
		Clip.Add("Counter", "Once", 12);
		Frame.Add("_legs_counter_*").Range(0,  5);

		// LoopStart(2) points at the last of three air frames if Range(0, 2) yields frames 0 to 2.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_legs_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		// As in the right-hand clip, this range is applied to the "_legs_dead_left_air_*"
		// wildcard name.
		Frame.Add("_legs_dead_left_from_ground_0").
						Add("_legs_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_legs_dead_left_to_ground_*").Range(0,  1);
		
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_legs_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_legs_dead_right_from_ground_0").
						Add("_legs_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_legs_dead_right_to_ground_*").Range(0,  1);

		// The idle clip has one frame in "Single" mode, the same as the jetpack's idle clip.
		Clip.Add("Idle", "Single", 8);
		Frame.Add("_legs_idle_0");

		Clip.Add("Jetpacking", "Loop", 8);
		Frame.Add("_legs_jetpacking_0");

		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_legs_jumping_air_asc_*").Range(0,  2);
		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		// This clip takes descending frames 3 and 4, as the torso does, and loops from the second
		// of them.
		Frame.Add("_legs_jumping_air_dsc_*").Range(3,  4);
		Clip.Add("Jumping_impulse", "Once", 16);
		Frame.Add("_legs_jumping_impulse_*").Range(0,  1);

		Clip.Add("Running", "Loop", 8);
		// Eight running frames at 8 fps make a one-second loop, the same as the torso's Running
		// clip.
		Frame.Add("_legs_running_*").Range(0, 7);
		
		Clip.Add("Shot_left", "Once", 8);
		// Frame 2 is repeated three times, holding it 0.375 s at 8 fps.
		Frame.Add("_legs_hurt_shot_to_left_0").
						Add("_legs_hurt_shot_to_left_1").
						Add("_legs_hurt_shot_to_left_2").
						Add("_legs_hurt_shot_to_left_2").
						Add("_legs_hurt_shot_to_left_2").
						Add("_legs_hurt_shot_to_left_3").
						Add("_legs_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_legs_hurt_shot_to_right_0").
						Add("_legs_hurt_shot_to_right_1").
						Add("_legs_hurt_shot_to_right_2").
						Add("_legs_hurt_shot_to_right_2").
						Add("_legs_hurt_shot_to_right_2").
						Add("_legs_hurt_shot_to_right_3").
						Add("_legs_hurt_shot_to_right_4");
		
		// Stomped
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_legs_stomped_*").Range(0, 1);
		
		// Victory
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_legs_victory_*").Range(0, 5);
	}
#endregion
}
