/*
 * Builds the sprite and animation collection data for Maurice's shotgun layer, once for each entry
 * in skins. Define calls Reset and then CreateSkin for each skin. CreateSkin sets the general
 * import settings, opens a sprite collection and registers sprites with anchors and attach points,
 * then opens an animation collection and adds clips whose frames name those same sprites. Call
 * order matters: each Frame.Add chain follows the Clip.Add it belongs to, and every trigger is
 * declared with DefineTrigger before a clip uses it by name.
 */
using System;

public class Maurice_Shotgun_DDD : tk2dDataDefinition {
	
	public const string character = "Maurice";
	public const string part = "Shotgun";
	
	/// <summary>
	/// Only "Default" is listed, so CreateSkin runs once. Collection names are plain
	/// concatenations, so "Maurice_Shotgun" + "Default" + "_Sprites" gives
	/// "Maurice_ShotgunDefault_Sprites".
	/// </summary>
	public string[] skins = new string[1] { "Default" };
	
	public Maurice_Shotgun_DDD(){}

	// This is the mandatory fuction where we tell the code architecture what you want to see
	public override void Define(){
		// Reset runs before each CreateSkin call, so every skin starts the same builder sequence
		// from the top; keep that pairing if more skins are added.
		for (int skinId=0; skinId<skins.Length; skinId++){ Reset(); CreateSkin( skins[skinId] ); }
	}
	

    private void CreateSkin(string skin){
			
			
	// General Settings
		Settings.InputPath				= "Custom Assets/sprites/Characters/Maurice/Shotgun";
		Settings.OutputPath				= "Custom Assets/sprites/Characters/Maurice/Shotgun";
		// One pixel per meter and point filtering suit pixel art drawn at native size, and the
		// one-pixel pad keeps a gap around each sprite in the atlas.
		Settings.PixelsPerMeter			= 1f;
		Settings.PadAmount				= 1;
		Settings.DisableTrimming			= true;
		Settings.DisableRotation			= true;
		Settings.NormalGenerationMode	= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter					= UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates		= true;
	
    // Sprite Collections

		tk2dDDLNS.SpriteCollection TheSpriteCollection = SpriteCollection.Add("Maurice_Shotgun"+skin+"_Sprites");
			// Part and skin are joined with no separator, which gives "ShotgunDefault/images" for
			// input and "ShotgunDefault/Resources" for output.
			TheSpriteCollection.InputPath = part+skin+"/images";  
			TheSpriteCollection.OutputPath  = part+skin+"/Resources";
		
		// Create the individual sprites (these will be the Prefabs)
		// Everything with this skin.
		
		Sprite.Add("_shotgun_counter_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 38, 21, 0, 0);
		// Counter frames are added one file at a time rather than by wildcard because each has its
		// own "Super" point. Frames 0 and 5 share 38, 21, so the point ends where it began, while
		// frames 1 to 4 sit at x 26 with y from 9 to 13.
		Sprite.Add("_shotgun_counter_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 26, 13, 0, 0);
		Sprite.Add("_shotgun_counter_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 26, 10, 0, 0);
		Sprite.Add("_shotgun_counter_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 26, 9, 0, 0);
		Sprite.Add("_shotgun_counter_4.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 26, 10, 0, 0);
		Sprite.Add("_shotgun_counter_5.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 38, 21, 0, 0);

		// Dead and talking sprites come in by wildcard with no attach point, so none of these
		// frames has a "Super" position.
		Sprite.Add("_shotgun_dead_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );

		Sprite.Add("_shotgun_talking_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
		
		// Across the fire frames y stays at 35 while x moves from 44 to 46, so the "Super" point
		// shifts sideways by only a pixel or two per frame.
		Sprite.Add("_shotgun_fire_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 44, 35, 0, 0);
		Sprite.Add("_shotgun_fire_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 43, 35, 0, 0);
		Sprite.Add("_shotgun_fire_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 35, 0, 0);
		Sprite.Add("_shotgun_fire_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 46, 35, 0, 0);
		Sprite.Add("_shotgun_fire_4.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 46, 35, 0, 0);
		Sprite.Add("_shotgun_fire_5.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 46, 35, 0, 0);
		
		// Left and right hurt frames share the same points from frame 2 on (45, 37 / 45, 38 / 45,
		// 37) and differ only in frames 0 and 1.
		Sprite.Add("_shotgun_hurt_shot_to_left_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 41, 27, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_left_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 29, 20, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_left_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 37, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_left_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 38, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_left_4.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 37, 0, 0);
		
		Sprite.Add("_shotgun_hurt_shot_to_right_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 42, 26, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_right_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 29, 22, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_right_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 37, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_right_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 38, 0, 0);
		Sprite.Add("_shotgun_hurt_shot_to_right_4.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 37, 0, 0);
			
		// Idle has a single sprite, so 45, 34 is the only "Super" position the idle clip can
		// report.
		Sprite.Add("_shotgun_idle_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 34, 0, 0);
		
		Sprite.Add("_shotgun_melee_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 40, 24, 0, 0);
		Sprite.Add("_shotgun_melee_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 17, 20, 0, 0);
		// This is the only sprite with two attach points. The extra "Impact" point at 43, 35 sits
		// on the same frame where the Melee clip raises Melee_hit.
		Sprite.Add("_shotgun_melee_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone )
			.AttachPoint("Super", 30, 27, 0, 0)
			.AttachPoint("Impact", 43, 35, 0, 0);
		Sprite.Add("_shotgun_melee_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 42, 26, 0, 0);
		
		Sprite.Add("_shotgun_stomped_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 45, 36, 0, 0);
		Sprite.Add("_shotgun_stomped_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 44, 41, 0, 0);
		
		Sprite.Add("_shotgun_victory_0.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 43, 34, 0, 0);
		Sprite.Add("_shotgun_victory_1.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 43, 35, 0, 0);
		Sprite.Add("_shotgun_victory_2.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 43, 36, 0, 0);
		Sprite.Add("_shotgun_victory_3.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 38, 27, 0, 0);
		Sprite.Add("_shotgun_victory_4.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 38, 27, 0, 0);
		Sprite.Add("_shotgun_victory_5.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Super", 38, 27, 0, 0);
////////////////////////////////////////////////////////////////////////////////////////////////////////////////////	
	
	// Animation Collections

		tk2dDDLNS.AnimationCollection TheAnimCollection = AnimationCollection.Add("Maurice_Shotgun"+skin+"_Anims");
			// Animations are written to the same "ShotgunDefault/Resources" folder as the sprites,
			// and frame names are the sprite file names without ".png".
			TheAnimCollection.OutputPath = part+skin+"/Resources"; 
		
		// Define the animations
		
		// Counter
	Clip.Add( 
			"Counter",		// name
			"Once",		// wrap mode (Enum)
			12 );		// fps
		// Range(0, 5) covers counter frames 0 through 5, the six sprites defined above, so the
		// clip plays once in about half a second at 12 fps.
		Frame.Add(
			"_shotgun_counter_*" ).	// sprite *
				Range(0, 5);
			
			
		// Dead
		
		Clip.Add( 
			"Dead_left_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		// With Range(0, 2) the clip has three frames and LoopStart(2) points at the last one, so
		// the fall plays once and then holds on the final air frame.
		Frame.Add(
			"_shotgun_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		// The single from-ground frame comes first and shifts the air frames to indexes 1 to 3,
		// which is why LoopStart is 3 here instead of 2.
		Frame.Add(
			"_shotgun_dead_left_from_ground_0").			
			Add("_shotgun_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		// Two frames with the loop starting at index 1, so the drop plays once and the second
		// frame then repeats.
		Frame.Add(
			"_shotgun_dead_left_to_ground_*" ).		// sprite *
				Range(0, 1);
				
		Clip.Add( 
			"Dead_right_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		// The right-facing dead clips mirror the left ones, so any change to a range or LoopStart
		// on one side needs the same change on the other.
		Frame.Add(
			"_shotgun_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		Frame.Add(
			"_shotgun_dead_right_from_ground_0").			
			Add("_shotgun_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		Frame.Add(
			"_shotgun_dead_right_to_ground_*" ).		// sprite *
				Range(0, 1);	
				
		// Fire
		// arbitrary frame. It doesn't matter, as it's just an event to read.
		DefineTrigger( "Fire_shot", string.Empty, 0, 0 );
		// Trigger() in the Fire clip finds these only by name, so renaming one means changing both
		// the definition and the frame chain.
		DefineTrigger( "Fire_shell", string.Empty, 1, 0 );
	Clip.Add( 
			"Fire",		// name
			"Once",		// wrap mode (Enum)
			20 );		// fps
		// Nine frames at 20 fps last 0.45 s. Fire_shot is raised on frame 0 at 0 s and Fire_shell
		// on index 7, the second of three fire_5 frames, at 0.35 s. Repeating fire_4 and fire_5
		// holds those poses longer.
		Frame.Add(
			"_shotgun_fire_0" ).Trigger("Fire_shot").
			Add( "_shotgun_fire_1" ).
			Add( "_shotgun_fire_2" ).
			Add( "_shotgun_fire_3" ).
			Add( "_shotgun_fire_4" ).
			Add( "_shotgun_fire_4" ).
			Add( "_shotgun_fire_5" ).
			Add( "_shotgun_fire_5" ).Trigger("Fire_shell"). 
			Add( "_shotgun_fire_5" );	// sprite );
		
		// Idle
	Clip.Add( 
			"Idle",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps
		// This Idle clip loops one frame, so it shows the idle sprite without change.
		Frame.Add(
			"_shotgun_idle_0" );	// sprite *
		
		// Talking
		Clip.Add( 
			"Talking",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		Frame.Add(
			"_shotgun_talking_*" );		// sprite *
		

		// Melee
		// arbitrary frames. It doesn't matter, as it's just an event to read.
		DefineTrigger( "Melee_start", string.Empty, 65, 0 );
		DefineTrigger( "Melee_hit", string.Empty, 66, 0 );
		Clip.Add( 
			"Melee",		// name
			"Once",		// wrap mode (Enum)
			12 );		// fps
		// Seven frames at 12 fps run about 0.58 s. Melee_start is raised on frame 0 and Melee_hit
		// on index 2, about 0.17 s in; that is the first of four melee_2 frames, which hold the
		// impact pose for a third of a second.
		Frame.Add(
			"_shotgun_melee_0" ).Trigger("Melee_start").  
			Add( "_shotgun_melee_1" ).
			Add( "_shotgun_melee_2" ).Trigger("Melee_hit").
			Add( "_shotgun_melee_2" ).
			Add( "_shotgun_melee_2" ).
			Add( "_shotgun_melee_2" ).
			Add( "_shotgun_melee_3" );	// sprite );
			
		// Shot
		Clip.Add( 
			"Shot_left",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		// Frame 2 is listed three times, so at 8 fps the hit pose holds for 0.375 s of the 0.875 s
		// clip before frames 3 and 4 play.
		Frame.Add(
			"_shotgun_hurt_shot_to_left_0" ).
		Add("_shotgun_hurt_shot_to_left_1" ).
		Add("_shotgun_hurt_shot_to_left_2" ).
		Add("_shotgun_hurt_shot_to_left_2" ).
		Add("_shotgun_hurt_shot_to_left_2" ).
		Add("_shotgun_hurt_shot_to_left_3" ).
		Add("_shotgun_hurt_shot_to_left_4" );
		
		Clip.Add( 
			"Shot_right",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		// Same frame order and timing as Shot_left, using the right-facing sprites and their own
		// attach points.
		Frame.Add(
			"_shotgun_hurt_shot_to_right_0" ).
		Add("_shotgun_hurt_shot_to_right_1" ).
		Add("_shotgun_hurt_shot_to_right_2" ).
		Add("_shotgun_hurt_shot_to_right_2" ).
		Add("_shotgun_hurt_shot_to_right_2" ).
		Add("_shotgun_hurt_shot_to_right_3" ).
		Add("_shotgun_hurt_shot_to_right_4" );
		
	
		// Stomped
		Clip.Add( 
			"Stomped",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		// Range(0, 1) plays the two stomped sprites once at 8 fps, a quarter of a second in all.
		Frame.Add(
			"_shotgun_stomped_*" ).
				Range(0, 1);	// sprite );
				
		// Victory
		Clip.Add( 
			"Victory",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(5);				// The frame where the loop begins
		// Six frames with LoopStart(5): the first five play once, then the last victory frame
		// repeats.
		Frame.Add(
			"_shotgun_victory_*" ).	// sprite *
				Range(0, 5);
		
	}
	
	
}
