/*
 * Defines, for each skin, the sprite collection and animation collection for the Zombie legs.
 * Define calls Reset and then CreateSkin per skin. CreateSkin applies the shared import Settings
 * and registers every legs image through one pattern with no attach points. It then adds the
 * clips, each filled by the Frame chain that follows its Clip.Add.
 */
using UnityEngine;

using tk2dDDLNS;


public class Zombie_Legs_DDD : tk2dDataDefinition
{
	public const string character = "Zombie";
	public const string part      = "Legs"  ;
	
	/// <summary>
	/// With "Default" the collections are named Zombie_LegsDefault_Sprites and
	/// Zombie_LegsDefault_Anims.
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
		spriteCollection.InputPath				= part + skin + "/images";
		spriteCollection.OutputPath				= part + skin + "/" + "Resources";

		// One pattern covers all legs images, so none of them has an attach point.
		Sprite.Add("_legs_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
				
		
		// --------------------------------------------------------
		AnimationCollection animations = AnimationCollection.Add(character + "_" + part + skin + "_" + "Anims");
		animations.OutputPath = part + skin + "/" + "Resources";
	
		Clip.Add("Counter", "Once", 12);
		Frame.Add("_legs_counter_*").Range(0, 5);
			
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_legs_dead_left_air_*").Range(0, 2);

		// The extra leading ground frame shifts positions by one, so LoopStart is 3 against 2 in
		// Dead_left_air.
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_legs_dead_left_from_ground_0")	
			.Add("_legs_dead_left_air_*").Range(0, 2);
			
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_legs_dead_left_to_ground_*").Range(0, 1);	
			
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_legs_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_legs_dead_right_from_ground_0")	
			.Add("_legs_dead_right_air_*").Range(0, 2);
			
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_legs_dead_right_to_ground_*").Range(0, 1);	
	
		// A single frame in "Single" mode.
		Clip.Add("Idle", "Single", 8);
		Frame.Add("_legs_idle_0");  
			
		Clip.Add("Jetpacking", "Loop", 8);
		Frame.Add("_legs_jetpacking_0"); 
											
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_legs_jumping_air_asc_*").Range(0, 2);

		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		// The range starts at 3, but LoopStart still counts positions within the clip. Position 1
		// is therefore the second frame the range supplies, not the image numbered 1.
		Frame.Add("_legs_jumping_air_dsc_*").Range(3, 4);
			
		Clip.Add("Jumping_impulse", "Once", 16);
		Frame.Add("_legs_jumping_impulse_*").Range(0, 1);

		// Range(0, 7) loops through the running images in order.
		Clip.Add("Running", "Loop", 8);
		Frame.Add("_legs_running_*").Range(0, 7);
			
		// _2 is added three times, holding that pose for three of the seven slots; Shot_right
		// matches.
		Clip.Add("Shot_left", "Once", 8);
		Frame.Add("_legs_hurt_shot_to_left_0")
			.Add("_legs_hurt_shot_to_left_1")
			.Add("_legs_hurt_shot_to_left_2")
			.Add("_legs_hurt_shot_to_left_2")
			.Add("_legs_hurt_shot_to_left_2")
			.Add("_legs_hurt_shot_to_left_3")
			.Add("_legs_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_legs_hurt_shot_to_right_0")
			.Add("_legs_hurt_shot_to_right_1")
			.Add("_legs_hurt_shot_to_right_2")
			.Add("_legs_hurt_shot_to_right_2")
			.Add("_legs_hurt_shot_to_right_2")
			.Add("_legs_hurt_shot_to_right_3")
			.Add("_legs_hurt_shot_to_right_4");
			
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_legs_stomped_*").Range(0, 1);
			
		// Loops from position 5, the sixth frame of the range 0 to 5.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_legs_victory_*").Range(0, 5);	
	}
}
