/// <summary>
/// Declares the Fox character's shotgun layer as one sprite atlas and one animation collection per
/// skin, with Define calling Reset and then CreateSkin for each entry in skins. Unlike the jetpack
/// and legs layers, most sprites are added one file at a time so each can carry its own Super
/// attach point coordinates. The melee_2 sprite also carries an Impact point. The animation half
/// declares named triggers with DefineTrigger and then tags chosen frames of the Fire and Melee
/// clips with them by name. Frame names in the clips must match sprite files registered in the
/// atlas half.
/// </summary>
public class Fox_Shotgun_DDD : tk2dDataDefinition
{
	
	// Public properties 
	
	public const string character = "Fox";
	public const string part = "Shotgun";
	
	/// <summary>
	/// Two entries give the ShotgunDefault and ShotgunNude folders and collections.
	/// </summary>
	public string[] skins = new string[]
	{
		"Default", "Nude"
	};

	
	public Fox_Shotgun_DDD()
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
		Settings.InputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Shotgun";
		// Fox and Shotgun are literals here rather than the character and part constants, so a
		// rename must touch both.
		Settings.OutputPath = "Custom Assets/sprites/Characters/Fox" + "/" + "Shotgun"; 

		Settings.PixelsPerMeter = 1.0f;
		Settings.PadAmount = 1;

		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
		Settings.Filter = UnityEngine.FilterMode.Point;
		Settings.RemoveDuplicates = true;


		
		// For skin Default the atlas is Fox_ShotgunDefault_Sprites.
		tk2dDDLNS.SpriteCollection atlas = SpriteCollection.Add("Fox_Shotgun" + skin + "_Sprites");
		
		atlas.InputPath = part + skin +  "/" + "images"; 							// Skin specific		
		atlas.OutputPath = part + skin +  "/" + "Resources"; 						// Skin specific
		
		// Each counter frame is its own entry because the Super point moves per frame: (38, 21) at
		// frame 0, down to (26, 9) at frame 3, and back to (38, 21) at frame 5. A single wildcard
		// entry carries only one pair, as in the other layers.
		Sprite.Add("_shotgun_counter_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 38, 21);
		
		Sprite.Add("_shotgun_counter_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 26, 13);

		Sprite.Add("_shotgun_counter_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 26, 10);

		Sprite.Add("_shotgun_counter_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 26, 9);

		Sprite.Add("_shotgun_counter_4.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 26, 10);

		Sprite.Add("_shotgun_counter_5.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 38, 21);

		// The death frames share one wildcard entry with no attach point, which matches the
		// dead_left and dead_right names the death clips use.
		Sprite.Add("_shotgun_dead_*.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);

		// Fire frames 3 to 5 all use (46, 35), yet each still needs its own entry to carry the
		// point.
		Sprite.Add("_shotgun_fire_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 44, 35);

		Sprite.Add("_shotgun_fire_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 43, 35);

		Sprite.Add("_shotgun_fire_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 35);

		Sprite.Add("_shotgun_fire_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 46, 35);

		Sprite.Add("_shotgun_fire_4.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 46, 35);

		Sprite.Add("_shotgun_fire_5.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 46, 35);

		// Hurt frames 2 and 4 use (45, 37) in both directions; frame 2 is the one the Shot clips
		// hold for three entries.
		Sprite.Add("_shotgun_hurt_shot_to_left_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 41, 27);
		
		Sprite.Add("_shotgun_hurt_shot_to_left_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 29, 20);

		Sprite.Add("_shotgun_hurt_shot_to_left_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 37);

		Sprite.Add("_shotgun_hurt_shot_to_left_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 38);

		Sprite.Add("_shotgun_hurt_shot_to_left_4.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 37);
	
	
		Sprite.Add("_shotgun_hurt_shot_to_right_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 42, 26);

		Sprite.Add("_shotgun_hurt_shot_to_right_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 29, 22);

		Sprite.Add("_shotgun_hurt_shot_to_right_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 37);

		Sprite.Add("_shotgun_hurt_shot_to_right_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 38);

		Sprite.Add("_shotgun_hurt_shot_to_right_4.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 37);

		Sprite.Add("_shotgun_idle_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 34);
		
		Sprite.Add("_shotgun_melee_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 40, 24);
		
		Sprite.Add("_shotgun_melee_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 17, 20);
		
		// melee_2 is the only sprite with two attach points, Super and Impact, and it is the frame
		// tagged Melee_hit in the Melee clip.
		Sprite.Add("_shotgun_melee_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 30, 27)
			.AttachPoint("Impact", 43, 35);
		
		Sprite.Add("_shotgun_melee_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 42, 26);

		Sprite.Add("_shotgun_stomped_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 45, 36);
		
		Sprite.Add("_shotgun_stomped_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 44, 41);

		// Victory frames 3 and 4 both use (38, 27), and the Victory clip loops from index 4.
		Sprite.Add("_shotgun_victory_0.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 43, 34);
		
		Sprite.Add("_shotgun_victory_1.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 43, 35);

		Sprite.Add("_shotgun_victory_2.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 43, 36);

		Sprite.Add("_shotgun_victory_3.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 38, 27);

		Sprite.Add("_shotgun_victory_4.png")
			.Anchor("MiddleCenter")
			.ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone)
			.AttachPoint("Super", 38, 27);



		// The animation collection follows the same naming as the atlas, for example
		// Fox_ShotgunNude_Anims.
		tk2dDDLNS.AnimationCollection animation = AnimationCollection.Add("Fox_Shotgun" + skin + "_Anims");
		
		animation.OutputPath = part + skin +  "/" + "Resources"; 
		
		Clip.Add("Counter", "Once", 12f);
			Frame.Add("_shotgun_counter_*").Range(0, 5);

		// As in the other layers, each LoopSection clip sets LoopStart to the upper bound of its
		// range, plus one in the fromground clips for their leading frame.
		Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_shotgun_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
			Frame.Add("_shotgun_dead_left_from_ground_0")
				.Add("_shotgun_dead_left_air_*").Range(0, 2);

		Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_shotgun_dead_left_to_ground_*").Range(0, 1);

		Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
			Frame.Add("_shotgun_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
			Frame.Add("_shotgun_dead_right_from_ground_0")
				.Add("_shotgun_dead_right_air_*").Range(0, 2);

		Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
			Frame.Add("_shotgun_dead_right_to_ground_*").Range(0, 1);

		// Fire_shot and Fire_shell are declared here, before the Fire clip tags its frames with
		// them by name.
		DefineTrigger("Fire_shot", string.Empty, 0);
		DefineTrigger("Fire_shell", string.Empty, 1);

		// Nine entries at the 20f rate. Fire_shot is on the first entry and Fire_shell on the
		// eighth, which is the middle of the three fire_5 entries.
		Clip.Add("Fire", "Once", 20f);
			Frame.Add("_shotgun_fire_0").Trigger("Fire_shot")
				.Add("_shotgun_fire_1")
				.Add("_shotgun_fire_2")
				.Add("_shotgun_fire_3")
				.Add("_shotgun_fire_4")
				.Add("_shotgun_fire_4")
				.Add("_shotgun_fire_5")
				.Add("_shotgun_fire_5").Trigger("Fire_shell")
				.Add("_shotgun_fire_5");
				
		// Idle here is a one-frame Loop, while the jetpack and legs layers use Single.
		Clip.Add("Idle", "Loop", 8f);
			Frame.Add("_shotgun_idle_0");

		// The melee triggers are declared just before the Melee clip, as the fire triggers are.
		DefineTrigger("Melee_start", string.Empty, 65);
		DefineTrigger("Melee_hit", string.Empty, 66);

		// Seven entries: Melee_start tags the first, and Melee_hit tags the third, the first of
		// four melee_2 entries, so the pose holds for three more after the hit.
		Clip.Add("Melee", "Once", 12f);
			Frame.Add("_shotgun_melee_0").Trigger("Melee_start")
				.Add("_shotgun_melee_1")
				.Add("_shotgun_melee_2").Trigger("Melee_hit")
				.Add("_shotgun_melee_2")
				.Add("_shotgun_melee_2")
				.Add("_shotgun_melee_2")
				.Add("_shotgun_melee_3");
			
		// Seven entries that hold hurt frame 2 for three of them, matching the jetpack and legs
		// Shot clips entry for entry.
		Clip.Add("Shot_left", "Once", 8f);
			Frame.Add("_shotgun_hurt_shot_to_left_0")
				.Add("_shotgun_hurt_shot_to_left_1")
				.Add("_shotgun_hurt_shot_to_left_2")
				.Add("_shotgun_hurt_shot_to_left_2")
				.Add("_shotgun_hurt_shot_to_left_2")
				.Add("_shotgun_hurt_shot_to_left_3")
				.Add("_shotgun_hurt_shot_to_left_4");
			
		Clip.Add("Shot_right", "Once", 8f);
			Frame.Add("_shotgun_hurt_shot_to_right_0")
				.Add("_shotgun_hurt_shot_to_right_1")
				.Add("_shotgun_hurt_shot_to_right_2")
				.Add("_shotgun_hurt_shot_to_right_2")
				.Add("_shotgun_hurt_shot_to_right_2")
				.Add("_shotgun_hurt_shot_to_right_3")
				.Add("_shotgun_hurt_shot_to_right_4");

		// Range(0, 1) covers the two stomped sprites registered above, each with its own Super
		// point.
		Clip.Add("Stomped", "Once", 8f);
			Frame.Add("_shotgun_stomped_*").Range(0, 1);
		
		// LoopStart(4) matches the upper bound of Range(0, 4), so the loop sits on victory_4,
		// whose attach point is the same as victory_3's.
		Clip.Add("Victory", "LoopSection", 8f).LoopStart(4);
			Frame.Add("_shotgun_victory_*").Range(0, 4);


	}
}
