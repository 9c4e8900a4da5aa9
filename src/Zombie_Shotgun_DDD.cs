/*
 * Builds sprite and animation collections for the zombie's shotgun part through the
 * tk2dDataDefinition API. Define walks the skins array and calls Reset before CreateSkin for each
 * skin. CreateSkin fills the shared Settings and adds a sprite collection. It then registers each
 * shotgun image with a middle-center anchor, collider type ForceNone and per-frame attach points.
 * Next it adds an animation collection whose clips pick those sprites by name. Each Clip.Add is
 * followed by the Frame.Add chain that lists its frames, and every trigger is defined before the
 * clip that names it.
 */
using tk2dDDLNS;
using UnityEngine;

public class Zombie_Shotgun_DDD : tk2dDataDefinition
{
	public const string character = "Zombie";
	public const string part = "Shotgun";

	/// <summary>
	/// Each entry yields its own pair of collections. With only "Default" here, the sprite
	/// collection is named Zombie_ShotgunDefault_Sprites.
	/// </summary>
	public string[] skins = {
		"Default"
	};

	public override void Define()
	{
		// Reset is called before every skin, not once, so each pass through CreateSkin begins from
		// the same reset state.
		for (int i = 0; i < skins.Length; ++i)
		{
			Reset();
			CreateSkin(skins[i]);
		}
	}

	void CreateSkin(string skin)
	{
		// These settings are assigned again on every call because they come after Reset. Point
		// filtering leaves the textures unsmoothed. Trimming, rotation and normal generation are
		// all turned off.
		Settings.InputPath		= "Custom Assets/sprites/Characters/Zombie/Shotgun";
		Settings.OutputPath		= "Custom Assets/sprites/Characters/Zombie/Shotgun";
		Settings.PixelsPerMeter	= 1.0f;
		Settings.PadAmount		= 1;
		Settings.DisableTrimming = true;
		Settings.DisableRotation = true;
		Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;		
		Settings.Filter	= FilterMode.Point;
		Settings.RemoveDuplicates = true;
		
		// With skin "Default" this reads from ShotgunDefault/images and writes to
		// ShotgunDefault/Resources. The animation collection below writes to the same Resources
		// folder.
		SpriteCollection collection_sprite	= SpriteCollection.Add("Zombie_Shotgun" + skin + "_Sprites");
		collection_sprite.InputPath			= part + skin + "/images";
		collection_sprite.OutputPath		= part + skin + "/Resources";
		
		// Each listed frame gets its own Super attach point, with x, y values that differ from
		// frame to frame. Editing or replacing a frame image therefore means updating its entry
		// here as well.
		Sprite.Add("_shotgun_counter_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21);
		Sprite.Add("_shotgun_counter_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 13);
		Sprite.Add("_shotgun_counter_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10);
		Sprite.Add("_shotgun_counter_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 9);
		Sprite.Add("_shotgun_counter_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10);
		Sprite.Add("_shotgun_counter_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21);
		// One wildcard entry covers every dead image, including the left, right, air, from-ground
		// and to-ground frames the Dead clips use. Unlike the other frames, these images get no
		// Super attach point.
		Sprite.Add("_shotgun_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
		Sprite.Add("_shotgun_fire_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 35);
		Sprite.Add("_shotgun_fire_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35);
		Sprite.Add("_shotgun_fire_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 35);
		Sprite.Add("_shotgun_fire_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35);
		Sprite.Add("_shotgun_fire_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35);
		Sprite.Add("_shotgun_fire_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35);
		Sprite.Add("_shotgun_hurt_shot_to_left_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 41, 27);
		Sprite.Add("_shotgun_hurt_shot_to_left_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 20);
		Sprite.Add("_shotgun_hurt_shot_to_left_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37);
		Sprite.Add("_shotgun_hurt_shot_to_left_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38);
		Sprite.Add("_shotgun_hurt_shot_to_left_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37);
		Sprite.Add("_shotgun_hurt_shot_to_right_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26);
		Sprite.Add("_shotgun_hurt_shot_to_right_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 22);
		Sprite.Add("_shotgun_hurt_shot_to_right_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37);
		Sprite.Add("_shotgun_hurt_shot_to_right_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38);
		Sprite.Add("_shotgun_hurt_shot_to_right_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37);
		Sprite.Add("_shotgun_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 34);
		Sprite.Add("_shotgun_melee_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 40, 24);
		Sprite.Add("_shotgun_melee_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 17, 20);
		// This melee frame alone carries a second attach point, Impact, next to Super.
		Sprite.Add("_shotgun_melee_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 30, 27).AttachPoint("Impact", 43, 35);
		Sprite.Add("_shotgun_melee_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26);
		Sprite.Add("_shotgun_stomped_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 36);
		Sprite.Add("_shotgun_stomped_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 41);
		Sprite.Add("_shotgun_victory_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 34);
		Sprite.Add("_shotgun_victory_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35);
		Sprite.Add("_shotgun_victory_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 36);
		Sprite.Add("_shotgun_victory_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27);
		Sprite.Add("_shotgun_victory_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27);
		Sprite.Add("_shotgun_victory_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27);
		
		AnimationCollection collection_anim		= AnimationCollection.Add("Zombie_Shotgun" + skin + "_Anims");
		collection_anim.OutputPath				= part + skin + "/Resources";
		
		// Range(0, 5) expands the * to counter_0 through counter_5, the six sprites added above,
		// which shows the range end is inclusive.
		Clip.Add("Counter", "Once", 12);
		Frame.Add("_shotgun_counter_*").Range( 0, 5);
		// In every LoopSection clip here, LoopStart equals the index of the last frame. Air has
		// three frames (0 to 2) and loops from 2. From-ground has four frames (from_ground_0 plus
		// air_0 to 2) and loops from 3. Adding or removing frames means changing LoopStart to
		// match.
		Clip.Add("Dead_left_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_shotgun_dead_left_air_*").Range( 0, 2);
		Clip.Add("Dead_left_fromground", "LoopSection", 8).LoopStart(3);
		// The single from-ground frame leads into the same air frames as Dead_left_air.
		Frame.Add("_shotgun_dead_left_from_ground_0").Add("_shotgun_dead_left_air_*").Range( 0, 2);
		Clip.Add("Dead_left_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_shotgun_dead_left_to_ground_*").Range(0, 1);
		Clip.Add("Dead_right_air", "LoopSection", 8).LoopStart(2);
		Frame.Add("_shotgun_dead_right_air_*").Range( 0, 2);
		Clip.Add("Dead_right_fromground", "LoopSection", 8).LoopStart(3);
		Frame.Add("_shotgun_dead_right_from_ground_0").Add("_shotgun_dead_right_air_*").Range( 0, 2);
		Clip.Add("Dead_right_toground", "LoopSection", 8).LoopStart(1);
		Frame.Add("_shotgun_dead_right_to_ground_*").Range( 0, 1);
		// Both triggers are declared before the Fire clip, which attaches them by name.
		DefineTrigger("Fire_shot");
		DefineTrigger("Fire_shell", string.Empty, 1);
		Clip.Add("Fire", "Once", 20);
		// The clip has nine frames: fire_4 appears twice and fire_5 three times, which holds those
		// poses. Fire_shot is chained after frame 0 and Fire_shell after the second fire_5 (index
		// 7). Inserting frames before either trigger shifts when it occurs.
		Frame.Add("_shotgun_fire_0").Trigger("Fire_shot").Add("_shotgun_fire_1").Add("_shotgun_fire_2").Add("_shotgun_fire_3")
		.Add("_shotgun_fire_4").Add("_shotgun_fire_4").Add("_shotgun_fire_5").Add("_shotgun_fire_5").Trigger("Fire_shell")
		.Add("_shotgun_fire_5");
		Clip.Add("Idle", "Loop", 8);
		Frame.Add("_shotgun_idle_0");
		DefineTrigger("Melee_start", string.Empty, 65);
		DefineTrigger("Melee_hit", string.Empty, 66);
		Clip.Add("Melee", "Once", 12);
		// The clip has seven frames. Melee_start is chained after melee_0, and Melee_hit after the
		// first melee_2, the frame that also carries the Impact attach point. That frame is then
		// held for three more frames before melee_3.
		Frame.Add("_shotgun_melee_0").Trigger("Melee_start").Add("_shotgun_melee_1").Add("_shotgun_melee_2").Trigger("Melee_hit")
		.Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_3");
		Clip.Add("Shot_left", "Once", 8);
		// Frame _2 is listed three times, giving seven frames that linger on the middle pose.
		Frame.Add("_shotgun_hurt_shot_to_left_0").Add("_shotgun_hurt_shot_to_left_1").Add("_shotgun_hurt_shot_to_left_2")
		.Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_3").Add("_shotgun_hurt_shot_to_left_4");
		Clip.Add("Shot_right", "Once", 8);
		Frame.Add("_shotgun_hurt_shot_to_right_0").Add("_shotgun_hurt_shot_to_right_1").Add("_shotgun_hurt_shot_to_right_2")
		.Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_3").Add("_shotgun_hurt_shot_to_right_4");
		Clip.Add("Stomped", "Once", 8);
		Frame.Add("_shotgun_stomped_*").Range(0, 1);
		// The clip has six frames, victory_0 to _5, and LoopStart(5) makes the last frame alone
		// the loop section.
		Clip.Add("Victory", "LoopSection", 8).LoopStart(5);
		Frame.Add("_shotgun_victory_*").Range(0, 5);
	}
}
