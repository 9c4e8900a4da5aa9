/*
 * Defines, for each skin, the sprite collection and animation collection for the Zombie jetpack.
 * The structure matches the other part definitions: Reset and then CreateSkin for each skin, the
 * same import Settings, per-skin names and folders, and clips filled by the Frame chains that
 * follow them. The one difference is that each image group gets its own pattern, so that only the
 * burst and jetpacking images carry a Light attach point.
 */
using UnityEngine;

using tk2dDDLNS;

public class Zombie_Jetpack_DDD : tk2dDataDefinition
{
	public const string character = "Zombie";
	public const string part      = "Jetpack"  ;

	/// <summary>
	/// With "Default" the collections are named Zombie_JetpackDefault_Sprites and
	/// Zombie_JetpackDefault_Anims.
	/// </summary>
	public string[] skins = { "Default" };
	
	// --------------------------------------------------------
	public override void Define() {
	
		for( int i=0; i<skins.Length; ++i ) 
		{
			// Reset precedes each CreateSkin call; keep that order.
			Reset();
			CreateSkin(skins[i]);
		}
	}
	
	
	// --------------------------------------------------------
	private void CreateSkin(string skin) {
	
		Settings.InputPath			= "Custom Assets/sprites/Characters/" + character + "/" + part;
		Settings.OutputPath			= "Custom Assets/sprites/Characters/" + character + "/" + part;
	
		Settings.PixelsPerMeter		= 1.0f;	
		Settings.PadAmount			= 1;				
		Settings.DisableTrimming  	= true;
		Settings.DisableRotation	= true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter				= FilterMode.Point;
		Settings.RemoveDuplicates	= true;	
	
		
		// --------------------------------------------------------
		SpriteCollection spriteCollection		= SpriteCollection.Add(character + "_" + part + skin + "_" + "Sprites");
		// For skin "Default" this is JetpackDefault/images, with output to
		// JetpackDefault/Resources.
		spriteCollection.InputPath				= part + skin + "/images";
		spriteCollection.OutputPath				= part + skin + "/" + "Resources";

		// The Light attach point is passed by position, (27, 42, 0, 0.0f), not by name as in the
		// torso file. It is set only here and on the jetpacking pattern.
		Sprite.Add("_jetpack_burst_*.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light", 27, 42, 0, 0.0f);
		Sprite.Add("_jetpack_counter_*.png"       ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		// The remaining patterns register anchor and collider only, so images matched by them
		// carry no attach point.
		Sprite.Add("_jetpack_dead_*.png"          ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_hurt_*.png"          ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_idle_*.png"          ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_jetpacking_*.png"    ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light", 27, 42, 0, 0.0f);
		Sprite.Add("_jetpack_jumping_*.png"       ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_melee_*.png"         ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_stomped_*.png"       ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_jetpack_victory_*.png"       ).Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		
		// --------------------------------------------------------
		AnimationCollection animations = AnimationCollection.Add(character + "_" + part + skin + "_" + "Anims" );
		animations.OutputPath = part + skin + "/" + "Resources";
	
		// Burst uses the burst images, which carry the Light attach point.
		Clip.Add("Burst", "Once", 12);
		Frame.Add("_jetpack_burst_*").Range(0, 4);

		Clip.Add("Counter", "Once", 12);
		Frame.Add("_jetpack_counter_*").Range(0, 5);
		
		// LoopStart counts positions in the clip, so the fromground clips below use 3 where this
		// one uses 2, to make up for their one extra leading frame.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_jetpack_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_jetpack_dead_left_from_ground_0")	
			.Add("_jetpack_dead_left_air_*").Range(0, 2);
			
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_jetpack_dead_left_to_ground_*").Range(0, 1);	
			
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_jetpack_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_jetpack_dead_right_from_ground_0")	
			.Add("_jetpack_dead_right_air_*").Range(0, 2);
			
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_jetpack_dead_right_to_ground_*").Range(0, 1);	

		// Idle uses "Single" mode with one frame, where the torso file uses "Loop".
		Clip.Add("Idle", "Single", 8);
		Frame.Add("_jetpack_idle_0");  

		// Jetpacking loops over the range 0 to 3 of the jetpacking images, which carry the Light
		// attach point.
		Clip.Add("Jetpacking", "Loop", 8);
		Frame.Add("_jetpack_jetpacking_*").Range(0, 3);

		// Jetpacking_Off starts at 3, the upper bound of the Jetpacking range, and plays once up
		// to 6, so the shutdown begins on the frame where the looping range ends.
		Clip.Add("Jetpacking_Off", "Once", 8);
		Frame.Add("_jetpack_jetpacking_*").Range(3, 6);

		// _2 is added three times, holding that pose for three of the seven slots; Shot_right
		// matches.
		Clip.Add("Shot_left", "Once", 8);
		Frame.Add("_jetpack_hurt_shot_to_left_0")
			.Add("_jetpack_hurt_shot_to_left_1")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_3")
			.Add("_jetpack_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_jetpack_hurt_shot_to_right_0")
			.Add("_jetpack_hurt_shot_to_right_1")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_3")
			.Add("_jetpack_hurt_shot_to_right_4");
			
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_jetpack_stomped_*").Range(0, 1);
			
		// Loops from position 5, the sixth frame of the range 0 to 5.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_jetpack_victory_*").Range(0, 5);
	}
}
