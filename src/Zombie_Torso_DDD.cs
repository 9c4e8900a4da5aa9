/*
 * Builds sprite and animation collections for the zombie's torso part with the same
 * tk2dDataDefinition pattern: Define calls Reset and then CreateSkin for each entry in skins.
 * Every torso sprite carries Legs, Shotgun, Head and Jetpack attach points. Their per-frame values
 * shift where those parts sit as the torso moves. Most clip names, modes and frame counts match
 * the shotgun part's, Counter, Dead, Shot and Victory among them, while Melee differs.
 */
using tk2dDDLNS;
using UnityEngine;

public class Zombie_Torso_DDD : tk2dDataDefinition
{
	public const string character = "Zombie";
	public const string part = "Torso";

	/// <summary>
	/// With only "Default" here, CreateSkin produces Zombie_TorsoDefault_Sprites and
	/// Zombie_TorsoDefault_Anims.
	/// </summary>
	public string[] skins = {
		"Default"
	};

	public override void Define()
	{
		for (int i = 0; i < skins.Length; ++i)
		{
			Reset();
			CreateSkin(skins[i]);
		}
	}

	void CreateSkin(string skin)
	{
		// Apart from the folder, these are the shotgun part's settings, so both parts use point
		// filtering and untrimmed, unrotated images.
		Settings.InputPath		= "Custom Assets/sprites/Characters/Zombie/Torso";
		Settings.OutputPath		= "Custom Assets/sprites/Characters/Zombie/Torso";
		Settings.PixelsPerMeter	= 1.0f;
		Settings.PadAmount		= 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;		
		Settings.Filter	= FilterMode.Point;
		Settings.RemoveDuplicates = true;
		
		SpriteCollection collection_sprite	= SpriteCollection.Add("Zombie_Torso" + skin + "_Sprites");
		collection_sprite.InputPath			= part + skin + "/images";
		collection_sprite.OutputPath		= part + skin + "/Resources";
		
		// A wildcard entry gives every matched image the same attach points, here all 32, 32. Only
		// individually listed frames, such as idle and running, can move the attached parts from
		// frame to frame.
		Sprite.Add("_torso_counter_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_hurt_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		// Across idle_0 to idle_3, Legs stays at 32, 32 while Shotgun, Head and Jetpack go through
		// y values 32, 33, 34 and 33.
		Sprite.Add("_torso_idle_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 33).AttachPoint("Head", 32, 33).AttachPoint("Jetpack", 32, 33);
		Sprite.Add("_torso_idle_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 34).AttachPoint("Head", 32, 34).AttachPoint("Jetpack", 32, 34);
		Sprite.Add("_torso_idle_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 33).AttachPoint("Head", 32, 33).AttachPoint("Jetpack", 32, 33);
		Sprite.Add("_torso_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_jumping_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_melee_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		// Head sits one unit right (x 33) in every running frame. Frames 1 and 5 raise Shotgun,
		// Head and Jetpack by one in y, and frames 3 and 7 lower all four points by one.
		Sprite.Add("_torso_running_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 33, 33).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_running_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 33).AttachPoint("Head", 33, 34).AttachPoint("Jetpack", 32, 33);
		Sprite.Add("_torso_running_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 33, 33).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_running_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31).AttachPoint("Shotgun", 32, 31).AttachPoint("Head", 33, 32).AttachPoint("Jetpack", 32, 31);
		Sprite.Add("_torso_running_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 33, 33).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_running_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 33).AttachPoint("Head", 33, 34).AttachPoint("Jetpack", 32, 33);
		Sprite.Add("_torso_running_6.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 33, 33).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_running_7.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 31).AttachPoint("Shotgun", 32, 31).AttachPoint("Head", 33, 32).AttachPoint("Jetpack", 32, 31);
		Sprite.Add("_torso_stomped_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		Sprite.Add("_torso_victory_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Legs", 32, 32).AttachPoint("Shotgun", 32, 32).AttachPoint("Head", 32, 32).AttachPoint("Jetpack", 32, 32);
		
		AnimationCollection collection_anim		= AnimationCollection.Add("Zombie_Torso" + skin + "_Anims");
		collection_anim.OutputPath				= part + skin + "/Resources";
		
		// The three triggers are declared before the Counter clip that attaches them by name.
		DefineTrigger("Counter_before", string.Empty, 32);
		DefineTrigger("Counter", string.Empty, 33);
		DefineTrigger("Counter_after", string.Empty, 34);
		Clip.Add("Counter", "Once", 12);
		// The clip has six frames and uses 12, like the shotgun Counter clip. Counter_before,
		// Counter and Counter_after are chained after frames 3, 4 and 5, one per frame at the end.
		Frame.Add("_torso_counter_0").Add("_torso_counter_1").Add("_torso_counter_2").Add("_torso_counter_3").Trigger("Counter_before")
		.Add("_torso_counter_4").Trigger("Counter").Add("_torso_counter_5").Trigger("Counter_after");
		// As in the shotgun part, LoopStart points at each clip's last frame: index 2 of three air
		// frames, 3 of four from-ground frames, and 1 of two to-ground frames.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_torso_dead_left_air_*").Range( 0, 2);
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_torso_dead_left_from_ground_0").Add("_torso_dead_left_air_*").Range( 0, 2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_left_to_ground_*").Range( 0, 1);
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_torso_dead_right_air_*").Range( 0, 2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_torso_dead_right_from_ground_0").Add("_torso_dead_right_air_*").Range( 0, 2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_torso_dead_right_to_ground_*").Range( 0, 1);
		Clip.Add("Idle", "Loop", 8);
		// Range(0, 3) takes the four idle sprites whose attach points were set one by one.
		Frame.Add("_torso_idle_*").Range(0, 3);
		Clip.Add("Jetpacking", "Loop", 8);
		Frame.Add("_torso_jetpacking_0");
		// The jump clips use 16 where most others use 8. Each one holds its last frame: ascent
		// loops from index 2 of three frames, descent from index 1 of two.
		Clip.Add("Jumping_asc", "LoopSection", 16).LoopStart(2);
		Frame.Add("_torso_jumping_air_asc_*").Range(0, 2);
		Clip.Add("Jumping_dsc", "LoopSection", 16).LoopStart(1);
		Frame.Add("_torso_jumping_air_dsc_*").Range(0, 1);
		Clip.Add("Jumping_impulse", "Once", 16);
		// The impulse clip ends on idle_0, so after playing once the torso rests in the first idle
		// pose.
		Frame.Add("_torso_jumping_impulse_0").Add("_torso_jumping_impulse_1").Add("_torso_idle_0");
		Clip.Add("Melee", "Once", 8);
		// Melee is a single frame, idle_0, played once.
		Frame.Add("_torso_idle_0");
		Clip.Add("Running", "Loop", 8);
		// Eight running frames, 0 to 7, matching the sprites whose attach points were set
		// individually.
		Frame.Add("_torso_running_*").Range(0, 7);
		Clip.Add("Shot_left", "Once", 8);
		// Hurt frame _2 is held for three frames, giving the same seven-frame layout as the
		// shotgun part's Shot_left clip.
		Frame.Add("_torso_hurt_shot_to_left_0").Add("_torso_hurt_shot_to_left_1").Add("_torso_hurt_shot_to_left_2")
		.Add("_torso_hurt_shot_to_left_2").Add("_torso_hurt_shot_to_left_2").Add("_torso_hurt_shot_to_left_3").Add("_torso_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_torso_hurt_shot_to_right_0").Add("_torso_hurt_shot_to_right_1").Add("_torso_hurt_shot_to_right_2")
		.Add("_torso_hurt_shot_to_right_2").Add("_torso_hurt_shot_to_right_2").Add("_torso_hurt_shot_to_right_3").Add("_torso_hurt_shot_to_right_4");
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_torso_stomped_*").Range(0, 1);
		// Declared before the Victory clip, which chains it after its final frame.
		DefineTrigger("Victory", string.Empty, 74);
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		// Range(0, 4) covers victory_0 to _4, and victory_5 is added on its own so the Victory
		// trigger attaches to it alone. With LoopStart(5), that last frame forms the loop section.
		Frame.Add("_torso_victory_*").Range(0, 4).Add("_torso_victory_5").Trigger("Victory");
	}
}
