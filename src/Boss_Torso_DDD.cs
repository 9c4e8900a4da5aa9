/*
 * Builds the sprite and animation collections for the boss torso from image files, once per entry
 * in skins. Define walks the skin list and resets before each pass. CreateSkin then writes the
 * shared Settings and registers one sprite collection of torso frames, each with a centred anchor,
 * no collider and four attach points. After that it registers an animation collection whose clips
 * refer to those sprites by name. Clips name sprites only by their file-derived names, so renaming
 * an image means changing both its Sprite pattern and every Frame entry that names it.
 */
using UnityEngine;
using tk2dDDLNS;

public class Boss_Torso_DDD : tk2dDataDefinition
{
	public const string character = "Boss";
	public const string part = "Torso";
	
	/// <summary>
	/// Each entry produces its own pair of collections, read from a folder named part plus skin,
	/// for example TorsoDefault.
	/// </summary>
	public string[] skins = new string[]
	{
		"Default"
	};
	
	public override void Define() {
		for (int i = 0; i < skins.Length; i++) {
			// Reset opens every pass, so each skin's definitions are built fresh rather than added
			// onto the previous skin's.
			Reset();
			
			CreateSkin(skins[i]);
		}
	}
	
	
	
	
	
	private void CreateSkin(string skin) {

		// Trimming and rotation stay off, so every frame keeps its full, unrotated image size; the
		// attach point coordinates below are given against that size.
		Settings.InputPath = "Custom Assets/sprites/Characters/Boss/Torso";
		Settings.OutputPath = "Custom Assets/sprites/Characters/Boss/Torso";
		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = FilterMode.Point;
		Settings.RemoveDuplicates = true;
		
		
		
		// For the Default skin this registers Boss_TorsoDefault_Sprites, reading
		// TorsoDefault/images and writing to TorsoDefault/Resources.
		SpriteCollection spriteCollection = SpriteCollection.Add("Boss_Torso"+skin+"_Sprites");
		spriteCollection.InputPath = part+skin+"/images";
		spriteCollection.OutputPath = part+skin+"/Resources";
	
		
		// Each wildcard entry takes every matching image. Torso sprites share a centred anchor, no
		// collider and the four attach points at 32,32, except for the entries listed singly
		// below.
		Sprite.Add("_torso_counter_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_dead_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_hurt_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		// Idle frames are listed one by one because their attach points differ. Over frames 0 to
		// 3, the second coordinate of Shotgun, Head and Jetpack goes 32, 33, 34, 33 while Legs
		// stays at 32.
		Sprite.Add("_torso_idle_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_idle_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,33)
			.AttachPoint("Head",32,33)
			.AttachPoint("Jetpack",32,33);
		
		Sprite.Add("_torso_idle_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,34)
			.AttachPoint("Head",32,34)
			.AttachPoint("Jetpack",32,34);
		
		Sprite.Add("_torso_idle_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,33)
			.AttachPoint("Head",32,33)
			.AttachPoint("Jetpack",32,33);
		
		Sprite.Add("_torso_jetpacking_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_jumping_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_melee_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		// Only this frame moves Head, to a first coordinate of 33.
		Sprite.Add("_torso_running_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",33,33)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_stomped_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		Sprite.Add("_torso_victory_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs",32,32)
			.AttachPoint("Shotgun",32,32)
			.AttachPoint("Head",32,32)
			.AttachPoint("Jetpack",32,32);
		
		
		
		
		// Animations are written to the same Resources folder as the sprites, for example
		// TorsoDefault/Resources.
		AnimationCollection animationCollection = AnimationCollection.Add("Boss_Torso"+skin+"_Anims");
		animationCollection.OutputPath = part+skin+"/Resources";
		

		// The three counter triggers are declared by name before the Counter clip's frames refer
		// to them.
		DefineTrigger("Counter_before",string.Empty,32,0);
		DefineTrigger("Counter",string.Empty,33,0);
		DefineTrigger("Counter_after",string.Empty,34,0);
		
		// Each Trigger is chained after the frame it follows. That gives counter_3, counter_4 and
		// counter_5 the triggers Counter_before, Counter and Counter_after, in that order, at 12
		// frames per second.
		Clip.Add("Counter","Once",12);
		Frame.Add("_torso_counter_0")
			.Add("_torso_counter_1")
			.Add("_torso_counter_2")
			.Add("_torso_counter_3")
			.Trigger("Counter_before")
			.Add("_torso_counter_4")
			.Trigger("Counter")
			.Add("_torso_counter_5")
			.Trigger("Counter_after");
		
		// A LoopSection clip plays through once and then repeats from the LoopStart index, so here
		// frames 0 and 1 play once and frame 2 repeats.
		Clip.Add("Dead_left_air","LoopSection",8).LoopStart(2);
		Frame.Add("_torso_dead_left_air_*")
				.Range(0,2);
		
		// The from_ground frame sits at index 0 and shifts the air frames up by one. LoopStart 3
		// therefore lands on the same air frame that Dead_left_air loops from at 2.
		Clip.Add("Dead_left_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_torso_dead_left_from_ground_0")
			.Add("_torso_dead_left_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_left_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_torso_dead_left_to_ground_*")
				.Range(0,1);
		
		
		
		Clip.Add("Dead_right_air","LoopSection",8).LoopStart(2);
		Frame.Add("_torso_dead_right_air_*")
				.Range(0,2);
		
		Clip.Add("Dead_right_fromground","LoopSection",8).LoopStart(3);
		Frame.Add("_torso_dead_right_from_ground_0")
			.Add("_torso_dead_right_air_*")		
				.Range(0,2);
		
		Clip.Add("Dead_right_toground","LoopSection",8).LoopStart(1);
		Frame.Add("_torso_dead_right_to_ground_*")
				.Range(0,1);
		
	
		Clip.Add("Idle","Loop",8);
		Frame.Add("_torso_idle_*")
				.Range(0,3);
			
		Clip.Add("Running","Loop",8);
		Frame.Add("_torso_running_0");
	
		Clip.Add("Jetpacking","Loop",8);
		Frame.Add("_torso_jetpacking_0");
		
		// Jumping clips run at 16 frames per second, twice the rate of most clips here.
		Clip.Add("Jumping_asc","LoopSection",16).LoopStart(2);
		Frame.Add("_torso_jumping_air_asc_*")
				.Range(0,2);
		
		Clip.Add("Jumping_dsc","LoopSection",16).LoopStart(1);
		Frame.Add("_torso_jumping_air_dsc_*")
				.Range(0,1);
		
		// Impulse ends on idle_0, returning the torso to its first idle sprite.
		Clip.Add("Jumping_impulse","Once",16);
		Frame.Add("_torso_jumping_impulse_0")
			.Add("_torso_jumping_impulse_1")
			.Add("_torso_idle_0");
		
		
		Clip.Add("Melee","Once",8);
		Frame.Add("_torso_idle_0");
		
		// Hurt frame 2 is listed three times, so at 8 frames per second it holds for 3/8 of a
		// second within the seven-frame clip.
		Clip.Add("Shot_left","Once",8);
		Frame.Add("_torso_hurt_shot_to_left_0")
			.Add("_torso_hurt_shot_to_left_1")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_3")
			.Add("_torso_hurt_shot_to_left_4");
		
		Clip.Add("Shot_right","Once",8);
		Frame.Add("_torso_hurt_shot_to_right_0")
			.Add("_torso_hurt_shot_to_right_1")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_3")
			.Add("_torso_hurt_shot_to_right_4");
		
		Clip.Add("Stomped","Once",8);
		Frame.Add("_torso_stomped_*")
				.Range(0,1);
		
		// Declared just before the Victory clip, whose final frame carries it.
		DefineTrigger("Victory",string.Empty,74,0);
		
		// Frames 0 to 7 come from the pattern, and victory_8 is added alone so the trigger can be
		// chained to it. LoopStart 8 makes that last frame the one that repeats.
		Clip.Add("Victory","LoopSection",8).LoopStart(8);
		Frame.Add("_torso_victory_*")
				.Range(0,7)
			.Add("_torso_victory_8").Trigger("Victory");
		
		
		
		
		

	}
}
