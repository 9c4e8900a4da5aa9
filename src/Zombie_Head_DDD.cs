/*
 * Defines, for each skin, the sprite collection and animation collection for the Zombie head.
 * Define calls Reset and then CreateSkin per skin. CreateSkin applies the same import Settings as
 * the other part definitions and registers all head images through one pattern, with no attach
 * points. It then adds clips, each filled by the Frame chain that follows its Clip.Add.
 */
using UnityEngine;

using tk2dDDLNS;


public class Zombie_Head_DDD : tk2dDataDefinition
{
	public const string character = "Zombie";
	public const string part      = "Head"  ;
	
	/// <summary>
	/// CreateSkin runs once per entry; with "Default" the collections are
	/// Zombie_HeadDefault_Sprites and Zombie_HeadDefault_Anims.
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
		// For skin "Default" this is HeadDefault/images, beneath the Characters/Zombie/Head root
		// set above.
		spriteCollection.InputPath				= part + skin + "/images";
		spriteCollection.OutputPath				= part + skin + "/" + "Resources";

		// part.ToLower() turns this into _head_*.png, so one line registers every head image.
		// Renaming part changes this pattern as well as every collection name and folder.
		Sprite.Add("_" + part.ToLower() + "_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
				
		
		// --------------------------------------------------------
		AnimationCollection animations = AnimationCollection.Add(character + "_" + part + skin + "_" + "Anims");
		animations.OutputPath = part + skin + "/" + "Resources";
	
		// Starts at _head_burst_1 rather than _0 and adds _3 twice, so the last pose takes two of
		// the four slots.
		Clip.Add("Burst", "Once", 12);
		Frame.Add("_head_burst_1")
			.Add("_head_burst_2")
			.Add("_head_burst_3")
			.Add("_head_burst_3");
			
		Clip.Add("Counter", "Once", 12);
		Frame.Add("_head_counter_*").Range(0, 5);
			
		Clip.Add("Crouch", "Once", 8);
		Frame.Add("_head_jumping_crouch_*").Range(0, 1);

		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_head_dead_left_air_*").Range(0, 2);

		// One ground frame is put before the air frames, so LoopStart is 3 here against 2 in
		// Dead_left_air, looping from the same air frame.
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_head_dead_left_from_ground_0")	
			.Add("_head_dead_left_air_*").Range(0, 2);
			
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_head_dead_left_to_ground_*").Range(0, 1);	
			
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_head_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_head_dead_right_from_ground_0")	
			.Add("_head_dead_right_air_*").Range(0, 2);
			
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_head_dead_right_to_ground_*").Range(0, 1);	
	
		// A single frame in Loop mode, so Idle holds one pose.
		Clip.Add("Idle", "Loop", 8);
		Frame.Add("_head_idle_0");  
												
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_head_jumping_air_asc_*").Range(0, 2);

		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		Frame.Add("_head_jumping_air_dsc_*").Range(0, 1);
			
		Clip.Add("Jumping_impulse", "Once", 16);
		Frame.Add("_head_jumping_impulse_*").Range(0, 1);

		// _head_melee_2 is added four times, filling four of the seven slots before _head_melee_3
		// ends the clip.
		Clip.Add("Melee", "Once", 12);
		Frame.Add("_head_melee_0")
			.Add("_head_melee_1")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_3");
			
		Clip.Add("Shot_left", "Once", 8);
		Frame.Add("_head_hurt_shot_to_left_0")
			.Add("_head_hurt_shot_to_left_1")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_3")
			.Add("_head_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_head_hurt_shot_to_right_0")
			.Add("_head_hurt_shot_to_right_1")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_3")
			.Add("_head_hurt_shot_to_right_4");
			
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_head_stomped_*").Range(0, 1);
			
		// Loops from position 5, the sixth frame of the victory range, after the first five play
		// once.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_head_victory_*").Range(0, 8);	
	}
}
