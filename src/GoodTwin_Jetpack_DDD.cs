/*
 * Builds the GoodTwin jetpack's sprite collection and animation collection for each skin, using
 * the same Reset and CreateSkin sequence as the other part definitions. Sprites are registered one
 * state pattern at a time. This lets only the burst and jetpacking sprites carry a "Light" attach
 * point. The clips then reuse those sprites, including two clips cut from one jetpacking sequence.
 */
using UnityEngine;
using FilterMode = UnityEngine.FilterMode;
using tk2dDDLNS;

public class GoodTwin_Jetpack_DDD : tk2dDataDefinition
{
	public const string character = "GoodTwin";
	public const string part = "Jetpack";
	/// <summary>
	/// Every skin needs its own "Jetpack&lt;skin&gt;/images" folder; names become, for example,
	/// "GoodTwin_JetpackDefault_Sprites".
	/// </summary>
	public string[] skins = 
	{
		"Default",
		"Nude",
	};
	
	public GoodTwin_Jetpack_DDD()
    {
	}

#region DATA_GENERATION
	public override void Define()
	{
		for(int k = 0; k<skins.Length; k++)
		{
			// Reset is always called before CreateSkin for each skin.
			Reset();
			CreateSkin(skins[k]);
		}
	}
	
	private void CreateSkin(string skin)
	{
		Settings.InputPath        				= "Custom Assets/sprites/Characters/GoodTwin/Jetpack";
		Settings.OutputPath       				= "Custom Assets/sprites/Characters/GoodTwin/Jetpack";
		Settings.PixelsPerMeter   				= 1.0f;
		Settings.PadAmount        				= 1;
		Settings.DisableTrimming				= true;
		Settings.DisableRotation				= true;
		Settings.NormalGenerationMode 			= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter							= FilterMode.Point;
		Settings.RemoveDuplicates				= true;
		
		// For skin "Default" this creates "GoodTwin_JetpackDefault_Sprites", reading
		// "JetpackDefault/images" and writing "JetpackDefault/Resources".
		SpriteCollection coll   = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
		coll.InputPath          = part + skin + "/images";
		coll.OutputPath         = part + skin + "/Resources";
		
		// Only this pattern and the jetpacking pattern carry the "Light" attach point, with the
		// same values 27, 42, 0, 0f on every frame they match.
		Sprite.Add("_jetpack_burst_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light",	27,	42,	0,	0f);
		// States without an attach point get just the anchor and the collider setting.
		Sprite.Add("_jetpack_counter_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_dead_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_hurt_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_idle_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_jetpacking_*.png"		).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light",	27,	42,	0,	0f);
		Sprite.Add("_jetpack_jumping_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_melee_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_stomped_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_victory_*.png"			).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		AnimationCollection anim  = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
		anim.OutputPath           = part + skin + "/Resources";

		// The burst clip starts at frame 0, unlike the head's burst frames, which start at 1.
		Clip.Add("Burst", "Once", 12);
		Frame.Add("_jetpack_burst_*").Range(0, 4);

		Clip.Add("Counter", "Once", 12);
		Frame.Add("_jetpack_counter_*").Range(0,  5);

		// As in the other parts, the air clip loops from index 2 and the fromground clip from
		// index 3, because it has one lead frame.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_jetpack_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_jetpack_dead_left_from_ground_0").
						Add("_jetpack_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_jetpack_dead_left_to_ground_*").Range(0,  1);

		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_jetpack_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_jetpack_dead_right_from_ground_0").
						Add("_jetpack_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_jetpack_dead_right_to_ground_*").Range(0,  1);

		// The idle clip uses the "Single" mode with one frame, while the torso uses "Loop" for its
		// idle clip.
		Clip.Add("Idle", "Single", 8);
		Frame.Add("_jetpack_idle_0");

		Clip.Add("Jetpacking", "Loop", 8);
		// The looping clip and Jetpacking_Off below both include jetpacking frame 3. The off clip
		// starts from where the loop's range ends and then plays on to frame 6 once.
		Frame.Add("_jetpack_jetpacking_*").Range(0,  3);
		Clip.Add("Jetpacking_Off", "Once", 8);
		Frame.Add("_jetpack_jetpacking_*").Range(3,  6);

		// Frame 2 is held three frames at 8 fps, the same timing as the other parts' Shot clips.
		Clip.Add("Shot_left", "Once", 8);
		Frame.Add("_jetpack_hurt_shot_to_left_0").
						Add("_jetpack_hurt_shot_to_left_1").
						Add("_jetpack_hurt_shot_to_left_2").
						Add("_jetpack_hurt_shot_to_left_2").
						Add("_jetpack_hurt_shot_to_left_2").
						Add("_jetpack_hurt_shot_to_left_3").
						Add("_jetpack_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_jetpack_hurt_shot_to_right_0").
						Add("_jetpack_hurt_shot_to_right_1").
						Add("_jetpack_hurt_shot_to_right_2").
						Add("_jetpack_hurt_shot_to_right_2").
						Add("_jetpack_hurt_shot_to_right_2").
						Add("_jetpack_hurt_shot_to_right_3").
						Add("_jetpack_hurt_shot_to_right_4");
		
		// Stomped
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_jetpack_stomped_*").Range(0, 1);
		
		// Victory
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_jetpack_victory_*").Range(0, 5);
	}
#endregion
}
