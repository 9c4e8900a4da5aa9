using System;

/// <summary>
/// Builds the sprite collection and animation collection for the Legs part of Maurice, once per
/// entry in skins.
/// </summary>
public class Maurice_Legs_DDD : tk2dDataDefinition {
	
	public const string character = "Maurice";
	public const string part = "Legs";
	
	public string[] skins = new string[1] { "Default" };
	
	public Maurice_Legs_DDD(){}

	// This is the mandatory fuction where we tell the code architecture what you want to see
	public override void Define(){
		// Reset before each skin keeps one skin's definitions out of the next.
		for (int skinId=0; skinId<skins.Length; skinId++){ Reset(); CreateSkin( skins[skinId] ); }
	}
	

    private void CreateSkin(string skin){
			
			
	// General Settings
		Settings.InputPath				= "Custom Assets/sprites/Characters/Maurice/Legs";
		Settings.OutputPath				= "Custom Assets/sprites/Characters/Maurice/Legs";
		Settings.PixelsPerMeter			= 1f;
		Settings.PadAmount				= 1;
		// Untrimmed, unrotated frames keep a common canvas so the legs line up with the other
		// parts under the same MiddleCenter anchor.
		Settings.DisableTrimming			= true;
		Settings.DisableRotation			= true;
		Settings.NormalGenerationMode	= tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter					= UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates		= true;
	
    // Sprite Collections

		tk2dDDLNS.SpriteCollection TheSpriteCollection = SpriteCollection.Add("Maurice_Legs"+skin+"_Sprites");
			// Resolves to "LegsDefault/images" for the default skin.
			TheSpriteCollection.InputPath = part+skin+"/images";  
			TheSpriteCollection.OutputPath  = part+skin+"/Resources";
		
		// Create the individual sprites (these will be the Prefabs)
		// Everything with this skin.
		
		Sprite.Add("_legs_*.png").
			Anchor("MiddleCenter").
			ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );

////////////////////////////////////////////////////////////////////////////////////////////////////////////////////	
	
	// Animation Collections

		tk2dDDLNS.AnimationCollection TheAnimCollection = AnimationCollection.Add("Maurice_Legs"+skin+"_Anims");
			TheAnimCollection.OutputPath = part+skin+"/Resources"; 
		
		// Define the animations
		
		
		// Counter
	Clip.Add( 
			"Counter",		// name
			"Once",		// wrap mode (Enum)
			12 );		// fps
		Frame.Add(
			"_legs_counter_*" ).	// sprite *
				Range(0, 5);
			
			
		// Dead
		
		Clip.Add( 
			"Dead_left_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		Frame.Add(
			"_legs_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		// The whole air range is added here, as in the right-facing version, so LoopStart(3)
		// lands on the last air frame.
		Frame.Add(
			"_legs_dead_left_from_ground_0").			
			Add("_legs_dead_left_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_left_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		Frame.Add(
			"_legs_dead_left_to_ground_*" ).		// sprite *
				Range(0, 1);
				
		Clip.Add( 
			"Dead_right_air",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(2);				// The frame where the loop begins
		Frame.Add(
			"_legs_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_fromground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(3);				// The frame where the loop begins
		Frame.Add(
			"_legs_dead_right_from_ground_0").			
			Add("_legs_dead_right_air_*" ).	// sprite *
				Range(0, 2);
				
		Clip.Add( 
			"Dead_right_toground",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(1);				// The frame where the loop begins
		Frame.Add(
			"_legs_dead_right_to_ground_*" ).		// sprite *
				Range(0, 1);	
				
		// Idle
	Clip.Add( 
			"Idle",		// name
			"Single",		// wrap mode (Enum)
			8 );		// fps
		Frame.Add(
			"_legs_idle_0" );	// sprite *
		
		
		// Talking
		Clip.Add( 
			"Talking",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		Frame.Add(
			"_legs_talking_*" );		// sprite *
			
		// Jetpacking
		
		Clip.Add( 
			"Jetpacking",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		Frame.Add(
			"_legs_jetpacking_0");		// sprite *
			
		// Jumping
			
		Clip.Add( 
			"Jumping_asc",		// name
			"LoopSection",		// wrap mode (Enum)
			16 ).		// fps	
			LoopStart(2);// The frame where the loop begins			
		// At 16 fps the rising frames 0 and 1 pass in an eighth of a second, then frame 2 loops
		// while ascending.
		Frame.Add(
			"_legs_jumping_air_asc_*").
			Range(0, 2);		// sprite *
			
				
		Clip.Add( 
			"Jumping_dsc",		// name
			"LoopSection",		// wrap mode (Enum)
			16 ).		// fps				
			LoopStart(1);// The frame where the loop begins	
		// Descent uses frames 3 and 4; LoopStart(1) holds frame 4 until landing.
		Frame.Add(
			"_legs_jumping_air_dsc_*").
			Range(3, 4);		// sprite *
			
		Clip.Add( 
			"Jumping_impulse",		// name
			"Once",		// wrap mode (Enum)
			16 );		// fps				
		Frame.Add(
			"_legs_jumping_impulse_*").
			Range(0, 1);		// sprite *
			
			
		// Running
			
		Clip.Add( 
			"Running",		// name
			"Loop",		// wrap mode (Enum)
			8 );		// fps				
		// Eight running frames at 8 fps give one stride cycle per second.
		Frame.Add(
			"_legs_running_*").
			Range(0, 7);		// sprite *
			
			
		// Shot
		Clip.Add( 
			"Shot_left",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		// Frame 2 repeats three times to hold the impact pose; the order matches the other parts
		// so they stay in step.
		Frame.Add(
			"_legs_hurt_shot_to_left_0" ).
		Add("_legs_hurt_shot_to_left_1" ).
		Add("_legs_hurt_shot_to_left_2" ).
		Add("_legs_hurt_shot_to_left_2" ).
		Add("_legs_hurt_shot_to_left_2" ).
		Add("_legs_hurt_shot_to_left_3" ).
		Add("_legs_hurt_shot_to_left_4" );
		
		Clip.Add( 
			"Shot_right",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		Frame.Add(
			"_legs_hurt_shot_to_right_0" ).
		Add("_legs_hurt_shot_to_right_1" ).
		Add("_legs_hurt_shot_to_right_2" ).
		Add("_legs_hurt_shot_to_right_2" ).
		Add("_legs_hurt_shot_to_right_2" ).
		Add("_legs_hurt_shot_to_right_3" ).
		Add("_legs_hurt_shot_to_right_4" );
		
	
		// Stomped
		Clip.Add( 
			"Stomped",		// name
			"Once",		// wrap mode (Enum)
			8 );		// fps
		Frame.Add(
			"_legs_stomped_*" ).
				Range(0, 1);	// sprite );
				
		// Victory
		Clip.Add( 
			"Victory",		// name
			"LoopSection",		// wrap mode (Enum)
			8 ).		// fps
				LoopStart(5);				// The frame where the loop begins
		// Plays the six victory frames once and holds the last through LoopStart(5).
		Frame.Add(
			"_legs_victory_*" ).	// sprite *
				Range(0, 5);
		
	}
	
	
}
