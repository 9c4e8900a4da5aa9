/// <summary>
/// Declares the Fox character's jetpack layer as one sprite atlas and one animation collection for
/// each entry in skins. Define walks skins in order and calls Reset and then CreateSkin for each
/// one. Every skin gets the same settings, sprite patterns and clips; only the folder and
/// collection names built from the skin string differ. CreateSkin fills the shared Settings object
/// first, then adds the atlas and its Sprite entries, then the animation collection and its Clip
/// entries, and each Frame call belongs to the clip added just before it.
/// </summary>
public class Fox_Jetpack_DDD : tk2dDataDefinition
{
	
	// Public properties 
	
	public const string character = "Fox";
	public const string part = "Jetpack";
	
	/// <summary>
	/// Each entry yields one atlas and one animation collection, so with two entries Define runs
	/// CreateSkin twice; an empty array would define nothing.
	/// </summary>
	public string[] skins = new string[]
	{
		"Default", "Nude"
	};

	
	public Fox_Jetpack_DDD()
	{
	}
	
	
	public override void Define ()
	{
		for (int i = 0; i < skins.Length; i++)
		{
			// Reset runs before every skin rather than once, so whatever state it clears is
			// cleared again before the second skin declares its atlas and clips.
			Reset();
			
			CreateSkin(skins[i]);
		}
	}
	
	
	// Private methods

	private void CreateSkin(string skin)
	{
		// Move up a few directories to gain access to all skins (for shared use)
		Settings.InputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Jetpack";
		// The base folder spells out Fox and Jetpack as literals instead of reading the character
		// and part constants, so renaming either means editing both places.
		Settings.OutputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Jetpack"; 

		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;

		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates = true;


		
		// For skin "Nude" this gives Fox_JetpackNude_Sprites, with no separator between part, skin
		// and suffix.
		tk2dDDLNS.SpriteCollection atlas = SpriteCollection.Add("Fox_Jetpack" + skin + "_Sprites");
		
		// Part and skin are joined with no separator, giving for example JetpackDefault/images
		// under the base folder.
		atlas.InputPath = part + skin +  "/" + "images"; 							// Skin specific		
		atlas.OutputPath = part + skin +  "/" + "Resources"; 						// Skin specific
		
		// The Light attach point at (27, 42) is given once on a wildcard entry, so every burst
		// frame the pattern matches shares it, as the jetpacking frames do below.
		Sprite.Add("_jetpack_burst_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Light", 27, 42);
		
		Sprite.Add("_jetpack_counter_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		// This one pattern also covers the dead_left_air, dead_right_from_ground and other dead
		// frames that the death clips name.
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
			.AttachPoint("Light", 27, 42);
		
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


		tk2dDDLNS.AnimationCollection animation = AnimationCollection.Add("Fox_Jetpack" + skin + "_Anims");
		
		// Animations go to the same Resources folder as the atlas, for example
		// JetpackNude/Resources.
		animation.OutputPath = part + skin +  "/" + "Resources"; 
		
		Clip.Add("Burst", "Once", 12f);
			Frame.Add("_jetpack_burst_*").Range(0, 4);

		Clip.Add("Counter", "Once", 12f);
			Frame.Add("_jetpack_counter_*").Range(0, 5);

		// In each LoopSection clip in this file, LoopStart equals the upper bound passed to Range,
		// here 2; keep the two in step when frames change.
		Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_jetpack_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
			// The single from_ground_0 frame comes first and shifts the air frames up one place,
			// which is why LoopStart is 3 against Range(0, 2).
			Frame.Add("_jetpack_dead_left_from_ground_0")
				.Add("_jetpack_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_jetpack_dead_left_to_ground_*").Range(0, 1);

		Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_jetpack_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
			Frame.Add("_jetpack_dead_right_from_ground_0")
				.Add("_jetpack_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_jetpack_dead_right_to_ground_*").Range(0, 1);

		Clip.Add("Idle", "Single", 8f);
			Frame.Add("_jetpack_idle_0");
		
		Clip.Add("Jetpacking", "Loop", 8f);
			Frame.Add("_jetpack_jetpacking_*").Range(0, 3);

		Clip.Add("Jetpacking_Off", "Once", 8f);
			// This range starts at 3, the same number that ends the Jetpacking range above.
			Frame.Add("_jetpack_jetpacking_*").Range(3, 6);

		Clip.Add("Shot_left", "Once", 8f);
			// Frame 2 is listed three times, so that pose holds for three entries of the seven at
			// the 8f rate.
			Frame.Add("_jetpack_hurt_shot_to_left_0")
				.Add("_jetpack_hurt_shot_to_left_1")
				.Add("_jetpack_hurt_shot_to_left_2")
				.Add("_jetpack_hurt_shot_to_left_2")
				.Add("_jetpack_hurt_shot_to_left_2")
				.Add("_jetpack_hurt_shot_to_left_3")
				.Add("_jetpack_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8f);
			Frame.Add("_jetpack_hurt_shot_to_right_0")
				.Add("_jetpack_hurt_shot_to_right_1")
				.Add("_jetpack_hurt_shot_to_right_2")
				.Add("_jetpack_hurt_shot_to_right_2")
				.Add("_jetpack_hurt_shot_to_right_2")
				.Add("_jetpack_hurt_shot_to_right_3")
				.Add("_jetpack_hurt_shot_to_right_4");

		Clip.Add("Stomped", "Once", 8f);
			Frame.Add("_jetpack_stomped_*").Range(0, 1);
		
		Clip.Add("Victory", "LoopSection", 8f).LoopStart(8);
			Frame.Add("_jetpack_victory_*").Range(0, 8);


	}
}
