/*
 * Defines, for each entry in skins, one sprite collection and one animation collection for a
 * single body part of one character. Define calls Reset and then CreateSkin for every skin.
 * CreateSkin sets the shared import Settings and adds the sprite collection. It then registers the
 * images with an anchor, no collider and four attach points, and finally adds the animation
 * collection. In that collection each Clip.Add is followed by the Frame chain that fills it. All
 * names and folders come from the character and part constants plus the skin string, so each skin
 * gets its own collections.
 */
using UnityEngine;

using tk2dDDLNS;

public class Maurice_Torso_DDD : tk2dDataDefinition
{
	/// <summary>
	/// Combined with part and the skin in every name and path below: with skin "Default" the sprite
	/// collection is named Maurice_TorsoDefault_Sprites.
	/// </summary>
	public const string character = "Maurice";
	public const string part      = "Torso"     ;
	
	/// <summary>
	/// CreateSkin runs once per entry, in array order; an empty array defines nothing.
	/// </summary>
	public string[] skins = { "Default" };
	
	// --------------------------------------------------------
	public override void Define() {
	
		// Reset comes before every CreateSkin call, so each skin's definitions are built after it;
		// keep that order if the loop body changes.
		for( int i=0; i<skins.Length; ++i ) 
		{
			Reset();
			CreateSkin(skins[i]);
		}
	}
	
	
	// --------------------------------------------------------
	private void CreateSkin(string skin) {
	
		// These Settings paths are the character-part root, here Custom
		// Assets/sprites/Characters/Maurice/Torso; the collection paths set below hold only the
		// skin folder segment.
		Settings.InputPath			= "Custom Assets/sprites/Characters/" + character + "/" + part;
		Settings.OutputPath			= "Custom Assets/sprites/Characters/" + character + "/" + part;
	
		// These constants are written again on each CreateSkin call, so every skin of this part
		// gets the same import options: point filtering, padding 1, no trimming, no rotation, no
		// normals and duplicate removal.
		Settings.PixelsPerMeter		= 1.0f;	
		Settings.PadAmount			= 1;
		Settings.DisableTrimming  	= true;
		Settings.DisableRotation	= true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter				= FilterMode.Point;
		Settings.RemoveDuplicates	= true;	
	
		
		// --------------------------------------------------------
		SpriteCollection spriteCollection		= SpriteCollection.Add(character + "_" + part + skin + "_" + "Sprites");
		// For skin "Default" this gives TorsoDefault/images and TorsoDefault/Resources, one folder
		// pair per skin.
		spriteCollection.InputPath				= part + skin + "/images";
		spriteCollection.OutputPath				= part + skin + "/" + "Resources";

		// The wildcard gives every matching counter image the same anchor, no collider and the
		// same four attach points, all at px 32, py 32 with angle 0 and priority 0.
		Sprite.Add("_torso_counter_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px:  32, py: 32, angle: 0, priority: 0.00f);		
		
		Sprite.Add("_torso_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px:  32, py: 32, angle: 0, priority: 0.00f);		
	
		Sprite.Add("_torso_hurt_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px:  32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px:  32, py: 32, angle: 0, priority: 0.00f);		
						
		// Idle frames are listed one at a time because their attach points differ per frame.
		// Across idle_0 to idle_3 the Shotgun, Head and Jetpack py goes 32, 33, 34, 33, while Legs
		// stays at 32. No pattern here matches a further idle image, so a new frame needs its own
		// Sprite.Add.
		Sprite.Add("_torso_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
						
		Sprite.Add("_torso_idle_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 33, angle: 0, priority: 0.00f);		
					
		Sprite.Add("_torso_idle_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 34, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 34, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 34, angle: 0, priority: 0.00f);		

		Sprite.Add("_torso_idle_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 33, angle: 0, priority: 0.00f);		
	
		// Talking, jetpacking, jumping, melee, stomped and victory images all share the unshifted
		// 32, 32 attach points; only the idle and running frames are offset.
		Sprite.Add("_torso_talking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
		
		Sprite.Add("_torso_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
		
		Sprite.Add("_torso_jumping_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_melee_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
					
		// The running frames are offset per frame. Head stays at px 33, with py 33, 34, 33, 32
		// repeating over frames 0-3 and 4-7. Shotgun and Jetpack py follow 32, 33, 32, 31 in the
		// same cycle, and Legs drops to 31 only on frames 3 and 7.
		Sprite.Add("_torso_running_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 34, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 33, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 31, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 31, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 31, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 34, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 33, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_6.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 33, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_running_7.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 31, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 31, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 33, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 31, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_stomped_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		Sprite.Add("_torso_victory_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Legs"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Shotgun"	, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Head"		, px: 32, py: 32, angle: 0, priority: 0.00f)
			.AttachPoint("Jetpack"	, px: 32, py: 32, angle: 0, priority: 0.00f);		
			
		
		// --------------------------------------------------------
		AnimationCollection animations = AnimationCollection.Add(character + "_" + part + skin + "_" + "Anims");
		// The animation collection goes to the same folder as the sprite collection, for example
		// TorsoDefault/Resources, under the name Maurice_TorsoDefault_Anims.
		animations.OutputPath = part + skin + "/" + "Resources";
		
		// The three Counter triggers are declared before the clip whose frames name them. Each
		// name must match a later .Trigger call exactly, and these three are used only in the
		// Counter clip.
		DefineTrigger("Counter_before", string.Empty, 32, 0.0f);
		DefineTrigger("Counter", string.Empty, 33, 0.0f);
		DefineTrigger("Counter_after", string.Empty, 34, 0.0f);
				
		// Each Frame chain is written right after the Clip.Add it fills, with no clip passed to
		// it. Moving a Frame line past another Clip.Add changes which clip receives those frames.
		Clip.Add("Counter", "Once", 12);
		// Each .Trigger follows the frame it marks: Counter_before on _torso_counter_3, Counter on
		// _4 and Counter_after on _5, the last three of the six frames.
		Frame.Add("_torso_counter_0").Add("_torso_counter_1").Add("_torso_counter_2").Add("_torso_counter_3").Trigger("Counter_before")
			.Add("_torso_counter_4").Trigger("Counter")
			.Add("_torso_counter_5").Trigger("Counter_after");
		
		// LoopStart counts positions within the clip: 2 is the third frame of the air range, and
		// the frames before it play once.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_torso_dead_left_air_*").Range(0, 2);

		// One ground frame is put before the same air frames, shifting every position by one.
		// LoopStart is therefore 3, so this clip loops from the same air frame as Dead_left_air;
		// change the two values together.
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_torso_dead_left_from_ground_0")	
			.Add("_torso_dead_left_air_*").Range(0, 2);
			
		// Loops from position 1, the second to-ground frame, after the first plays once.
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_left_to_ground_*").Range(0, 1);	
			
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_torso_dead_right_air_*").Range(0, 2);

		// The same one-frame shift ties LoopStart 3 here to LoopStart 2 in Dead_right_air.
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_torso_dead_right_from_ground_0")	
			.Add("_torso_dead_right_air_*").Range(0, 2);
			
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_right_to_ground_*").Range(0, 1);	

			
		// Range(0, 3) spans the four idle sprites registered one by one above, each with its own
		// attach-point offsets.
		Clip.Add("Idle", "Loop", 8);
		Frame.Add("_torso_idle_*").Range(0, 3);

		Clip.Add("Talking", "Loop", 8);
		Frame.Add("_torso_talking_*");
			
			
		// A loop of a single frame, so the jetpacking pose holds still.
		Clip.Add("Jetpacking", "Loop", 8);
		Frame.Add("_torso_jetpacking_0");
			
		// The jump clips use 16 where most other clips use 8.
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_torso_jumping_air_asc_*").Range(0, 2);

		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		Frame.Add("_torso_jumping_air_dsc_*").Range(0, 1);
			
		// Ends on _torso_idle_0, so this once-played clip stops on the idle pose.
		Clip.Add("Jumping_impulse", "Once", 16);
		Frame.Add("_torso_jumping_impulse_0")
			.Add("_torso_jumping_impulse_1")
			.Add("_torso_idle_0");
			
		Clip.Add("Melee", "Once", 8);
		Frame.Add("_torso_idle_0");
			
		// Range(0, 7) covers the eight running sprites whose attach points were set one frame at a
		// time above.
		Clip.Add("Running", "Loop", 8);
		Frame.Add("_torso_running_*").Range(0, 7);
			
		// _torso_hurt_shot_to_left_2 is added three times, so that pose fills three of the seven
		// frame slots; Shot_right repeats the same pattern.
		Clip.Add("Shot_left", "Once", 8);
		Frame.Add("_torso_hurt_shot_to_left_0")
			.Add("_torso_hurt_shot_to_left_1")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_2")
			.Add("_torso_hurt_shot_to_left_3")
			.Add("_torso_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_torso_hurt_shot_to_right_0")
			.Add("_torso_hurt_shot_to_right_1")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_2")
			.Add("_torso_hurt_shot_to_right_3")
			.Add("_torso_hurt_shot_to_right_4");
								
		// Stomped plays once through the range.
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_torso_stomped_*").Range(0, 1);
			
		// Declared just before its only use, on _torso_victory_5.
		DefineTrigger("Victory", string.Empty, 74, 0.0f);
		// Position 5 is the sixth frame. If Range(0, 4) supplies victory_0 to victory_4, that
		// frame is _torso_victory_5, so only the triggered frame repeats after the others play
		// once.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_torso_victory_*").Range(0, 4)
			.Add("_torso_victory_5").Trigger("Victory");
		
	}
}
