/*
 * Builds Cesar's jetpack sprite and animation collections once per skin in skins. Define resets
 * before each CreateSkin call. CreateSkin writes the shared Settings and registers one wildcard
 * sprite entry per animation group, each with a centred anchor and no collider. Burst and
 * jetpacking frames also get a Light attach point. Clips are then defined that reference those
 * sprites by name, so sprite names and frame names must stay in step.
 */
using UnityEngine;
using tk2dDDLNS;

public class Cesar_Jetpack_DDD : tk2dDataDefinition
{
	public const string character = "Cesar";
	public const string part = "Jetpack";
	
	public string[] skins = new string[]
	{
		"Default",
		"Nude",
	};
	
	public override void Define() {
		for (int i = 0; i < skins.Length; i++) {
			// Reset opens every pass, so each skin's collections are defined fresh.
			Reset();
			
			CreateSkin(skins[i]);
		}
	}
	
	
	
	
	
	private void CreateSkin(string skin) {

		Settings.InputPath = "Custom Assets/sprites/Characters/Cesar/Jetpack";
		Settings.OutputPath = "Custom Assets/sprites/Characters/Cesar/Jetpack";
		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = FilterMode.Point;
		Settings.RemoveDuplicates = true;
		
		
		
		// With the Default skin this registers Cesar_JetpackDefault_Sprites, reading
		// JetpackDefault/images and writing to JetpackDefault/Resources.
		SpriteCollection spriteCollection = SpriteCollection.Add("Cesar_Jetpack"+skin+"_Sprites");
		spriteCollection.InputPath = part+skin+"/images";
		spriteCollection.OutputPath = part+skin+"/Resources";
	
		
		// Only the burst and jetpacking groups get the Light point, at 27,42; sprites from every
		// other group carry no attach point.
		Sprite.Add("_jetpack_burst_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Light",27,42);
		
		Sprite.Add("_jetpack_counter_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_dead_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_hurt_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_idle_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_jetpacking_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Light",27,42);
		
		Sprite.Add("_jetpack_jumping_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_melee_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_stomped_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		Sprite.Add("_jetpack_victory_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		
		
		
		
		AnimationCollection animationCollection = AnimationCollection.Add("Cesar_Jetpack"+skin+"_Anims");
		animationCollection.OutputPath = part+skin+"/Resources";
		
	
		
		// Burst plays frames 0 to 4 once at 12 frames per second, and those frames come from the
		// sprites that carry Light.
		Clip.Add("Burst","Once",12);
		Frame.Add("_jetpack_burst_*")
				.Range(0,4);
		
		Clip.Add("Counter","Once",12);
		Frame.Add("_jetpack_counter_*")
				.Range(0,5);
		
		Clip.Add("Dead_left_air","LoopSection",8).LoopStart(2);
		Frame.Add("_jetpack_dead_left_air_*")
				.Range(0,2);
		
		// Index 0 is the from_ground frame, which shifts the air frames by one, so LoopStart 3
		// matches the air frame at LoopStart 2 in Dead_left_air.
		Clip.Add("Dead_left_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_jetpack_dead_left_from_ground_0")
			.Add("_jetpack_dead_left_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_left_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_jetpack_dead_left_to_ground_*")
				.Range(0,1);
		
		
		
		Clip.Add("Dead_right_air","LoopSection",8).LoopStart(2);
		Frame.Add("_jetpack_dead_right_air_*")
				.Range(0,2);
		
		Clip.Add("Dead_right_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_jetpack_dead_right_from_ground_0")
			.Add("_jetpack_dead_right_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_right_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_jetpack_dead_right_to_ground_*")
				.Range(0,1);
		
	
		// Idle is a Single clip of one frame, while the head's idle clip loops.
		Clip.Add("Idle","Single",8);
		Frame.Add("_jetpack_idle_0");
		
		// Jetpacking loops over its range starting at 0, and Jetpacking_Off plays once starting at
		// frame 3, where the looping range ends.
		Clip.Add("Jetpacking","Loop",8);
		Frame.Add("_jetpack_jetpacking_*")
				.Range(0,3);
		
		Clip.Add("Jetpacking_Off","Once",8);
		Frame.Add("_jetpack_jetpacking_*")
				.Range(3,6);
		
		// Frame 2 fills three of the seven slots, holding it for 3/8 of a second at 8 frames per
		// second.
		Clip.Add("Shot_left","Once",8);
		Frame.Add("_jetpack_hurt_shot_to_left_0")
			.Add("_jetpack_hurt_shot_to_left_1")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_2")
			.Add("_jetpack_hurt_shot_to_left_3")
			.Add("_jetpack_hurt_shot_to_left_4");
		
		Clip.Add("Shot_right","Once",8);
		Frame.Add("_jetpack_hurt_shot_to_right_0")
			.Add("_jetpack_hurt_shot_to_right_1")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_2")
			.Add("_jetpack_hurt_shot_to_right_3")
			.Add("_jetpack_hurt_shot_to_right_4");
		
		Clip.Add("Stomped","Once",8);
		Frame.Add("_jetpack_stomped_*")
				.Range(0,1);
		
		// LoopStart 8 repeats only the last frame of Range 0 to 8 once the victory pose is
		// reached.
		Clip.Add("Victory","LoopSection",8).LoopStart(8);
		Frame.Add("_jetpack_victory_*")
				.Range(0,8);
		

	}
}
