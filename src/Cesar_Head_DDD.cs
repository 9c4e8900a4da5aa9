/*
 * Builds Cesar's head sprite and animation collections, once for each skin in skins (Default and
 * Nude). Define resets and then calls CreateSkin for each skin. CreateSkin sets the shared
 * Settings and adds every head image through one wildcard with a centred anchor and no collider.
 * It then defines clips that name those sprites frame by frame.
 */
using UnityEngine;
using tk2dDDLNS;

public class Cesar_Head_DDD : tk2dDataDefinition
{
	public const string character = "Cesar";
	public const string part = "Head";
	
	public string[] skins = new string[]
	{
		"Default",
		"Nude",
	};
	
	public override void Define() {
		for (int i = 0; i < skins.Length; i++) {
			// Reset opens every pass, so the Nude skin is built fresh rather than on top of
			// Default.
			Reset();
			
			CreateSkin(skins[i]);
		}
	}
	
	
	
	
	
	private void CreateSkin(string skin) {

		Settings.InputPath = "Custom Assets/sprites/Characters/Cesar/Head";
		Settings.OutputPath = "Custom Assets/sprites/Characters/Cesar/Head";
		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = FilterMode.Point;
		Settings.RemoveDuplicates = true;
		
		
		
		// For Nude this gives Cesar_HeadNude_Sprites, reading HeadNude/images and writing to
		// HeadNude/Resources.
		SpriteCollection spriteCollection = SpriteCollection.Add("Cesar_Head"+skin+"_Sprites");
		spriteCollection.InputPath = part+skin+"/images";
		spriteCollection.OutputPath = part+skin+"/Resources";
	
		
		// The pattern is built from part: Head lowercased gives _head_*.png, so every head image
		// is taken in one entry, with no attach points.
		Sprite.Add("_"+part.ToLower()+"_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		
		
		
		
		
		AnimationCollection animationCollection = AnimationCollection.Add("Cesar_Head"+skin+"_Anims");
		animationCollection.OutputPath = part+skin+"/Resources";
		
	
		
		// Burst starts at frame 1 and repeats frame 3, holding it for two of its four slots at 12
		// frames per second.
		Clip.Add("Burst","Once",12);
		Frame.Add("_head_burst_1")
			.Add("_head_burst_2")
			.Add("_head_burst_3")
			.Add("_head_burst_3");
		
		Clip.Add("Counter","Once",12);
		Frame.Add("_head_counter_*")
				.Range(0,5);
		
		Clip.Add("Crouch","Once",8);
		Frame.Add("_head_jumping_crouch_*")
				.Range(0,1);
		
		Clip.Add("Dead_left_air","LoopSection",8).LoopStart(2);
		Frame.Add("_head_dead_left_air_*")
				.Range(0,2);
		
		// Index 0 is the from_ground frame, so LoopStart 3 reaches the same air frame that
		// LoopStart 2 reaches in Dead_left_air.
		Clip.Add("Dead_left_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_head_dead_left_from_ground_0")
			.Add("_head_dead_left_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_left_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_head_dead_left_to_ground_*")
				.Range(0,1);
		
		
		
		Clip.Add("Dead_right_air","LoopSection",8).LoopStart(2);
		Frame.Add("_head_dead_right_air_*")
				.Range(0,2);
		
		Clip.Add("Dead_right_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_head_dead_right_from_ground_0")
			.Add("_head_dead_right_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_right_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_head_dead_right_to_ground_*")
				.Range(0,1);
		
	
		Clip.Add("Idle","Loop",8);
		Frame.Add("_head_idle_0");
		
		Clip.Add("Jumping_asc","LoopSection",16).LoopStart(2);
		Frame.Add("_head_jumping_air_asc_*")
				.Range(0,2);
		
		Clip.Add("Jumping_dsc","LoopSection",16).LoopStart(1);
		Frame.Add("_head_jumping_air_dsc_*")
				.Range(0,1);
		
		Clip.Add("Jumping_impulse","Once",16);
		Frame.Add("_head_jumping_impulse_*")
				.Range(0,1);
		
		
		// Frame 2 appears four times, holding that pose for 4/12 of a second before frame 3.
		Clip.Add("Melee","Once",12);
		Frame.Add("_head_melee_0")
			.Add("_head_melee_1")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_2")
			.Add("_head_melee_3");
		
		// Frame 2 fills three of the seven slots, a hold of 3/8 of a second at this rate.
		Clip.Add("Shot_left","Once",8);
		Frame.Add("_head_hurt_shot_to_left_0")
			.Add("_head_hurt_shot_to_left_1")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_2")
			.Add("_head_hurt_shot_to_left_3")
			.Add("_head_hurt_shot_to_left_4");
		
		Clip.Add("Shot_right","Once",8);
		Frame.Add("_head_hurt_shot_to_right_0")
			.Add("_head_hurt_shot_to_right_1")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_2")
			.Add("_head_hurt_shot_to_right_3")
			.Add("_head_hurt_shot_to_right_4");
		
		Clip.Add("Stomped","Once",8);
		Frame.Add("_head_stomped_*")
				.Range(0,1);
		
		
		
		// With Range 0 to 8 and LoopStart 8, only the last victory frame repeats once it is
		// reached.
		Clip.Add("Victory","LoopSection",8).LoopStart(8);
		Frame.Add("_head_victory_*")
				.Range(0,8);
		

	}
}
