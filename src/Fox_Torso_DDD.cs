/*
 * Builds, for every skin listed in skins, one sprite collection and one animation collection for
 * the Fox torso, using the builder members Settings, SpriteCollection, Sprite,
 * AnimationCollection, DefineTrigger, Clip and Frame. Define goes through the skins in array order
 * and calls Reset and then CreateSkin for each one. CreateSkin sets the shared Settings first. It
 * then registers the sprite collection and its file patterns, and after that the animation
 * collection with its triggers and clips. Each Clip.Add is followed by the Frame chain that lists
 * that clip's frames. Every torso sprite also carries Legs, Shotgun, Head and Jetpack attach
 * points.
 */
using UnityEngine;
using FilterMode = UnityEngine.FilterMode;
using tk2dDDLNS;

public class Fox_Torso_DDD : tk2dDataDefinition
{
	/// <summary>
	/// Forms the first part of both collection names, joined to part by an underscore.
	/// </summary>
	public const string character = "Fox";
	/// <summary>
	/// Appended directly before the skin name with no separator, so "Torso" plus "Nude" gives
	/// "TorsoNude" in names and folder paths.
	/// </summary>
	public const string part = "Torso";
	/// <summary>
	/// Each entry produces its own sprite collection and animation collection. Adding a skin needs
	/// matching "Torso&lt;skin&gt;/images" source folders under the base input path.
	/// </summary>
	public string[] skins = 
	{
		"Default",
		"Nude",
	};
	
	public Fox_Torso_DDD()
    {
	}

#region DATA_GENERATION
	public override void Define()
	{
		// Skins are handled one at a time in array order. Reset always runs before CreateSkin for
		// the same skin, so keep that pairing if the loop body changes.
		for(int k = 0; k<skins.Length; k++)
		{
			Reset();
			CreateSkin(skins[k]);
		}
	}
	
	private void CreateSkin(string skin)
	{
		// Input and output base paths are the same for every skin; the per-skin subfolders come
		// from coll.InputPath and coll.OutputPath below.
		Settings.InputPath        				= "Custom Assets/sprites/Characters/Fox/Torso";
		Settings.OutputPath       				= "Custom Assets/sprites/Characters/Fox/Torso";
		Settings.PixelsPerMeter   				= 1.0f;
		Settings.PadAmount        				= 1;
		Settings.DisableTrimming				= true;
		Settings.DisableRotation				= true;
		Settings.NormalGenerationMode 			= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter							= FilterMode.Point;
		Settings.RemoveDuplicates				= true;
		
		// For skin "Default" this registers "Fox_TorsoDefault_Sprites", reading from
		// "TorsoDefault/images" and writing to "TorsoDefault/Resources".
		SpriteCollection coll   = SpriteCollection.Add(character + "_" + part + skin + "_Sprites");
		coll.InputPath          = part + skin + "/images";
		coll.OutputPath         = part + skin + "/Resources";
		
		// Wildcard patterns cover every frame of a state. They can do so here because all counter
		// frames share one set of attach values: Legs, Shotgun, Head and Jetpack all at 32, 32, 0,
		// 0f.
		Sprite.Add("_torso_counter_*.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_dead_*.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_hurt_*.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		// The idle frames are listed one by one because their attach values differ. Across idle_0
		// to idle_3 the second number of Shotgun, Head and Jetpack goes 32, 33, 34, 33, while Legs
		// stays at 32.
		Sprite.Add("_torso_idle_0.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_idle_1.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 33 ,0 ,0f).AttachPoint("Head", 32, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 33 ,0 ,0f);
		Sprite.Add("_torso_idle_2.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 34 ,0 ,0f).AttachPoint("Head", 32, 34 ,0 ,0f).AttachPoint("Jetpack", 32, 34 ,0 ,0f);
		Sprite.Add("_torso_idle_3.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 33 ,0 ,0f).AttachPoint("Head", 32, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 33 ,0 ,0f);
		Sprite.Add("_torso_jetpacking_*.png"				).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_jumping_*.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_melee_*.png"						).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		// The running frames are also listed individually. Head's first number is 33 in all eight
		// running frames, unlike the 32 used for every other state.
		Sprite.Add("_torso_running_0.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 33, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_running_1.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 33 ,0 ,0f).AttachPoint("Head", 33, 34 ,0 ,0f).AttachPoint("Jetpack", 32, 33 ,0 ,0f);
		Sprite.Add("_torso_running_2.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 33, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		// Frames 3 and 7 lower the second number to 31 for Legs, Shotgun and Jetpack and to 32 for
		// Head. Frames 1 and 5 raise it by one instead.
		Sprite.Add("_torso_running_3.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31 ,0 ,0f).AttachPoint("Shotgun", 32, 31 ,0 ,0f).AttachPoint("Head", 33, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 31 ,0 ,0f);
		Sprite.Add("_torso_running_4.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 33, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_running_5.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 33 ,0 ,0f).AttachPoint("Head", 33, 34 ,0 ,0f).AttachPoint("Jetpack", 32, 33 ,0 ,0f);
		Sprite.Add("_torso_running_6.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 33, 33 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_running_7.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31 ,0 ,0f).AttachPoint("Shotgun", 32, 31 ,0 ,0f).AttachPoint("Head", 33, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 31 ,0 ,0f);
		Sprite.Add("_torso_stomped_*.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);
		Sprite.Add("_torso_victory_*.png"					).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32 ,0 ,0f).AttachPoint("Shotgun", 32, 32 ,0 ,0f).AttachPoint("Head", 32, 32 ,0 ,0f).AttachPoint("Jetpack", 32, 32 ,0 ,0f);

		
		// The animation collection is named the same way as the sprite collection, for example
		// "Fox_TorsoNude_Anims". It is written to the same Resources folder as the sprites.
		AnimationCollection anim  = AnimationCollection.Add(character + "_" + part + skin + "_Anims");
		anim.OutputPath           = part + skin + "/Resources";

		// DefineTrigger(name,			event,		frame#, leeway time in seconds);
		DefineTrigger("Counter_before",		string.Empty,	32, 0.0f);
		// The three counter triggers are defined by name here, before the Counter clip below
		// refers to them in its frame chain.
		DefineTrigger("Counter",			string.Empty,	33, 0.0f);
		DefineTrigger("Counter_after",		string.Empty,	34, 0.0f);
		
		// Clip.Add(name, 				mode,		fps);

		// Counter
		Clip.Add("Counter", "Once", 12);
		// The clip has six frames at 12 fps, so it lasts 0.5 s. The Trigger calls are placed
		// between the frame additions, putting Counter_before after counter_3, Counter after
		// counter_4 and Counter_after after counter_5.
		Frame.Add("_torso_counter_0").
						Add("_torso_counter_1").
						Add("_torso_counter_2").
						Add("_torso_counter_3").
						Trigger		("Counter_before").	Add("_torso_counter_4").
						Trigger		("Counter").		Add("_torso_counter_5").
						Trigger		("Counter_after");

		// Dead
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		// If Range(0, 2) yields air frames 0, 1 and 2, then LoopStart(2) points at the last of
		// them, and the LoopSection clip ends by repeating that frame.
		Frame.Add("_torso_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		// The single from_ground frame shifts the three air frames to indices 1 to 3. That is why
		// LoopStart is 3 here instead of 2, so the loop still lands on the last air frame.
		Frame.Add("_torso_dead_left_from_ground_0").
						Add("_torso_dead_left_air_*").Range(0,  2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_left_to_ground_*").Range(0,  1);

		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		// The right-facing dead clips mirror the left ones frame for frame, with the same modes,
		// rates and loop starts.
		Frame.Add("_torso_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_torso_dead_right_from_ground_0").
						Add("_torso_dead_right_air_*").Range(0,  2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_right_to_ground_*").Range(0,  1);

		// Idle
		Clip.Add("Idle", "Loop", 8);
		// The four idle sprites loop at 8 fps, so one cycle takes 0.5 s.
		Frame.Add("_torso_idle_*").Range(0,  3);

		// Jetpacking
		Clip.Add("Jetpacking", "Loop", 8);
		// A looping clip with a single frame shows a still image.
		Frame.Add("_torso_jetpacking_0");

		// Jumping
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_torso_jumping_air_asc_*").Range(0,  2);
		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		// The descending jump takes frames 3 and 4 of the dsc pattern. LoopStart(1) refers to the
		// second frame in the clip, not to file index 1.
		Frame.Add("_torso_jumping_air_dsc_*").Range(3,  4);
		Clip.Add("Jumping_impulse", "Once", 16);
		// The clip finishes on "_torso_idle_0", so after it plays once the torso is left showing
		// the idle pose.
		Frame.Add("_torso_jumping_impulse_0").
						Add("_torso_jumping_impulse_1").
						Add("_torso_idle_0");
		
		// Melee
		Clip.Add("Melee", "Once", 8);
		// The melee clip has only the idle_0 frame, even though melee sprites are registered
		// above.
		Frame.Add("_torso_idle_0");

		// Running
		Clip.Add("Running", "Loop", 8);
		Frame.Add("_torso_running_*").Range(0, 7);
		
		// Shot
		Clip.Add("Shot_left", "Once", 8);
		// Frame 2 is added three times. At 8 fps it is held for 0.375 s, and the seven-frame clip
		// runs 0.875 s.
		Frame.Add("_torso_hurt_shot_to_left_0").
						Add("_torso_hurt_shot_to_left_1").
						Add("_torso_hurt_shot_to_left_2").
						Add("_torso_hurt_shot_to_left_2").
						Add("_torso_hurt_shot_to_left_2").
						Add("_torso_hurt_shot_to_left_3").
						Add("_torso_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_torso_hurt_shot_to_right_0").
						Add("_torso_hurt_shot_to_right_1").
						Add("_torso_hurt_shot_to_right_2").
						Add("_torso_hurt_shot_to_right_2").
						Add("_torso_hurt_shot_to_right_2").
						Add("_torso_hurt_shot_to_right_3").
						Add("_torso_hurt_shot_to_right_4");

		// Stomped
		Clip.Add("Stomped", "Once", 8);
		// The clip plays stomped frames 0 and 1 once at 8 fps, a total of 0.25 s.
		Frame.Add("_torso_stomped_*").Range(0, 1);
		
		// Victory
		DefineTrigger("Victory", string.Empty, 74, 0.0f);
		// With victory_0 to victory_3 taking indices 0 to 3, LoopStart(4) is the separately added
		// victory_4 frame. That is the frame the clip keeps repeating.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(4);
		// The Victory trigger defined just above, with frame number 74, is attached after
		// victory_4.
		Frame.Add("_torso_victory_*").Range(0, 3).
						Add("_torso_victory_4").Trigger("Victory");
	}
#endregion
}
