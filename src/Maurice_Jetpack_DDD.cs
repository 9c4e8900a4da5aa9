using System;

/// <summary>
/// Builds the sprite collection and animation collection for the Jetpack part of Maurice, once per
/// entry in skins.
/// </summary>
public class Maurice_Jetpack_DDD : tk2dDataDefinition {
	
	public const string character = "Maurice";
	public const string part = "Jetpack";
	
	public string[] skins = new string[1] { "Default" };
	
	public Maurice_Jetpack_DDD(){}

	// This is the mandatory fuction where we tell the code architecture what you want to see
	public override void Define(){
		// Reset runs before each skin so settings, sprites and clips from the previous skin never
		// leak into the next one. An empty skins array defines nothing.
		for (int skinId=0; skinId<skins.Length; skinId++){ Reset(); CreateSkin( skins[skinId] ); }
	}
	

    private void CreateSkin(string skin){
			
			
	// General Settings
		Settings.InputPath				= "Custom Assets/sprites/Characters/Maurice/Jetpack";
		// Input and output share the part folder; the collection paths below are relative to it,
		// e.g. "JetpackDefault/images".
		Settings.OutputPath				= "Custom Assets/sprites/Characters/Maurice/Jetpack";
		// One pixel per unit keeps sprite sizes and attach point coordinates in whole source
		// pixels.
		Settings.PixelsPerMeter			= 1f;
		Settings.PadAmount				= 1;
		// With trimming and rotation off, every frame keeps its full canvas, so MiddleCenter
		// anchors and attach points line up across frames.
		Settings.DisableTrimming			= true;
		Settings.DisableRotation			= true;
		Settings.NormalGenerationMode	= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter					= UnityEngine.FilterMode.Point;
		// Identical images are packed once; clips that repeat a sprite by name do not cost extra
		// atlas space.
		Settings.RemoveDuplicates		= true;
	
    // Sprite Collections

		tk2dDDLNS.SpriteCollection TheSpriteCollection = SpriteCollection.Add("Maurice_Jetpack"+skin+"_Sprites");
			// Skin is appended with no separator, so "Default" gives "JetpackDefault/images".
			TheSpriteCollection.InputPath = part+skin+"/images";  
			TheSpriteCollection.OutputPath  = part+skin+"/Resources";
		
		// Create the individual sprites (these will be the Prefabs)
		// Everything with this skin.
		
		Sprite.Add("_jetpack_burst_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Light", 27, 42, 0, 0);
			
		// Only burst and jetpacking frames carry the "Light" attach point, at the same position
		// 27, 42 in both.
		Sprite.Add("_jetpack_counter_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_dead_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
		
		Sprite.Add("_jetpack_hurt_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
		
		Sprite.Add("_jetpack_idle_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_talking_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_jetpacking_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
			AttachPoint("Light", 27, 42, 0, 0);
			
		Sprite.Add("_jetpack_jumping_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_melee_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_stomped_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
			
		Sprite.Add("_jetpack_victory_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );

////////////////////////////////////////////////////////////////////////////////////////////////////////////////////	
	
	// Animation Collections

		tk2dDDLNS.AnimationCollection TheAnimCollection = AnimationCollection.Add("Maurice_Jetpack"+skin+"_Anims");
			// Animations are written next to the sprite collection, in the skin's Resources
			// folder.
			TheAnimCollection.OutputPath = part+skin+"/Resources"; 
		
		// Define the animations
		
		
		// Burst
	Clip.Add( 
			"Burst",		// name
			"Once",		// wrap mode (Enum)
			12 );		// fps
		// Frames 0 to 4 at 12 fps play in about 0.42 seconds, then hold on the last frame.
		Frame.Add(
			"_jetpack_burst_*" ).	// sprite *
				Range(0, 4);
				
		// Counter
		Clip.Add( 
			"Counter",		// name
			"Once",		// wrap mode (Enum)
			12 );		// fps
		Frame.Add(
			"_jetpack_counter_*" ).	// sprite *
				Range(0, 5);
			
			
		// Dead
		
		Clip.Add( 
			"Dead_left_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		// Three frames with the loop starting at frame 2 means the clip plays 0 and 1 once, then
		// holds on frame 2 as a one-frame loop.
		Frame.Add(
			"_jetpack_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		// The from-ground frame comes first, so the air frames sit at indices 1 to 3 and
		// LoopStart(3) loops the last air frame.
		Frame.Add(
			"_jetpack_dead_left_from_ground_0").			
			Add("_jetpack_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		// Two frames with LoopStart(1): the landing frame plays once and the second frame repeats.
		Frame.Add(
			"_jetpack_dead_left_to_ground_*" ).		// sprite *
				Range(0, 1);
				
		Clip.Add( 
			"Dead_right_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		Frame.Add(
			"_jetpack_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		Frame.Add(
			"_jetpack_dead_right_from_ground_0").			
			Add("_jetpack_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		Frame.Add(
			"_jetpack_dead_right_to_ground_*" ).		// sprite *
				Range(0, 1);	
				
		// Idle
	Clip.Add( 
			"Idle",		// name
			"Single",		// wrap mode (Enum)
			8 );		// fps
		// Idle is a single static frame, so its fps has no visible effect.
		Frame.Add(
			"_jetpack_idle_0" );	// sprite *
		
		
		// Talking
		Clip.Add( 
			"Talking",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		Frame.Add(
			"_jetpack_talking_*" );		// sprite *
			
		// Jetpacking
		Clip.Add( 
			"Jetpacking",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		// Jetpacking loops frames 0 to 3; Jetpacking_Off then plays 3 to 6 once, so frame 3 is
		// shared and the switch starts from the same image.
		Frame.Add(
			"_jetpack_jetpacking_*").
			Range(0,3);		// sprite *
			
		Clip.Add( 
			"Jetpacking_Off",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps				
		Frame.Add(
			"_jetpack_jetpacking_*").
			Range(3,6);		// sprite *
			
		// Shot
		Clip.Add( 
			"Shot_left",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		// Frame 2 is listed three times to hold it for three ticks; at 8 fps the clip lasts 7
		// frames, about 0.875 seconds.
		Frame.Add(
			"_jetpack_hurt_shot_to_left_0" ).
		Add("_jetpack_hurt_shot_to_left_1" ).
		Add("_jetpack_hurt_shot_to_left_2" ).
		Add("_jetpack_hurt_shot_to_left_2" ).
		Add("_jetpack_hurt_shot_to_left_2" ).
		Add("_jetpack_hurt_shot_to_left_3" ).
		Add("_jetpack_hurt_shot_to_left_4" );
		
		Clip.Add( 
			"Shot_right",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		Frame.Add(
			"_jetpack_hurt_shot_to_right_0" ).
		Add("_jetpack_hurt_shot_to_right_1" ).
		Add("_jetpack_hurt_shot_to_right_2" ).
		Add("_jetpack_hurt_shot_to_right_2" ).
		Add("_jetpack_hurt_shot_to_right_2" ).
		Add("_jetpack_hurt_shot_to_right_3" ).
		Add("_jetpack_hurt_shot_to_right_4" );
		
	
		// Stomped
		Clip.Add( 
			"Stomped",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		Frame.Add(
			"_jetpack_stomped_*" ).
				Range(0, 1);	// sprite );
				
		// Victory
		Clip.Add( 
			"Victory",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(5);				// The frame where the loop begins
		// Six frames with LoopStart(5) play the pose once and hold on the last frame.
		Frame.Add(
			"_jetpack_victory_*" ).	// sprite *
				Range(0, 5);
		
	}
	
	
}
