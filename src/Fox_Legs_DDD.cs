/// <summary>
/// Declares the Fox character's legs layer as one sprite atlas and one animation collection per
/// skin, with Define calling Reset and then CreateSkin for each entry in skins. CreateSkin sets the
/// shared Settings and adds a single wildcard sprite entry for all legs images. It then lists clips
/// whose frame names that wildcard must match. Many clip names and timings match the jetpack and
/// shotgun layers, but Running and the three jumping clips appear only here.
/// </summary>
public class Fox_Legs_DDD : tk2dDataDefinition
{
	
	// Public properties 
	
	public const string character = "Fox";
	public const string part = "Legs";
	
	/// <summary>
	/// Two entries, so Define builds two atlas and animation pairs, under LegsDefault and LegsNude.
	/// </summary>
	public string[] skins = new string[]
	{
		"Default", "Nude"
	};

	
	public Fox_Legs_DDD()
	{
	}
	
	
	public override void Define ()
	{
		for (int i = 0; i < skins.Length; i++)
		{
			// Called before each skin, so the second CreateSkin does not start from the first
			// skin's state.
			Reset();
			
			CreateSkin(skins[i]);
		}
	}
	
	
	// Private methods

	private void CreateSkin(string skin)
	{
		// Move up a few directories to gain access to all skins (for shared use)
		Settings.InputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Legs";
		Settings.OutputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Legs"; 

		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;

		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates = true;


		
		tk2dDDLNS.SpriteCollection atlas = SpriteCollection.Add("Fox_Legs" + skin + "_Sprites");
		
		atlas.InputPath = part + skin +  "/" + "images"; 							// Skin specific		
		atlas.OutputPath = part + skin +  "/" + "Resources"; 						// Skin specific
		
		// One pattern with no attach points registers every _legs_ image, so any frame name used
		// below is covered as long as a matching file exists in that skin's images folder.
		Sprite.Add("_legs_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);


		tk2dDDLNS.AnimationCollection animation = AnimationCollection.Add("Fox_Legs" + skin + "_Anims");
		
		animation.OutputPath = part + skin +  "/" + "Resources"; 
		
		// Counter runs at 12f, most other clips here at 8f and the jumping clips at 16f.
		Clip.Add("Counter", "Once", 12f);
			Frame.Add("_legs_counter_*").Range(0, 5);

		Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_legs_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
			Frame.Add("_legs_dead_left_from_ground_0")
				.Add("_legs_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_legs_dead_left_to_ground_*").Range(0, 1);

		Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_legs_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
			Frame.Add("_legs_dead_right_from_ground_0")
				.Add("_legs_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_legs_dead_right_to_ground_*").Range(0, 1);

		Clip.Add("Idle", "Single", 8f);
			Frame.Add("_legs_idle_0");
		
		Clip.Add("Jetpacking", "Loop", 8f);
			// Here Jetpacking loops one frame, unlike the ranged loop in the jetpack layer.
			Frame.Add("_legs_jetpacking_0");

		// The ascent loops on its last listed frame: LoopStart(2) matches the upper bound of
		// Range(0, 2).
		Clip.Add("Jumping_asc", "LoopSection", 16f).LoopStart(2);
			Frame.Add("_legs_jumping_air_asc_*").Range(0, 2);

		// The range starts at 3, yet LoopStart is 1 because it counts positions in this clip's own
		// frame list, so the loop sits on the second of frames 3 and 4.
		Clip.Add("Jumping_dsc", "LoopSection", 16f).LoopStart(1);
			Frame.Add("_legs_jumping_air_dsc_*").Range(3, 4);

		Clip.Add("Jumping_impulse", "Once", 16f);
			Frame.Add("_legs_jumping_impulse_*").Range(0, 1);

		Clip.Add("Running", "Loop", 8f);
			Frame.Add("_legs_running_*").Range(0, 7);

		Clip.Add("Shot_left", "Once", 8f);
			// Seven entries, with frame 2 held for three of them, entry for entry the same as the
			// other layers' Shot clips.
			Frame.Add("_legs_hurt_shot_to_left_0")
				.Add("_legs_hurt_shot_to_left_1")
				.Add("_legs_hurt_shot_to_left_2")
				.Add("_legs_hurt_shot_to_left_2")
				.Add("_legs_hurt_shot_to_left_2")
				.Add("_legs_hurt_shot_to_left_3")
				.Add("_legs_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8f);
			Frame.Add("_legs_hurt_shot_to_right_0")
				.Add("_legs_hurt_shot_to_right_1")
				.Add("_legs_hurt_shot_to_right_2")
				.Add("_legs_hurt_shot_to_right_2")
				.Add("_legs_hurt_shot_to_right_2")
				.Add("_legs_hurt_shot_to_right_3")
				.Add("_legs_hurt_shot_to_right_4");

		Clip.Add("Stomped", "Once", 8f);
			Frame.Add("_legs_stomped_*").Range(0, 1);
		
		Clip.Add("Victory", "LoopSection", 8f).LoopStart(8);
			Frame.Add("_legs_victory_*").Range(0, 8);


	}
}
