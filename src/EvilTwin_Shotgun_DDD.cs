/*
 * Builds, for each name in skins, one sprite collection and one animation collection for the
 * EvilTwin shotgun part. Define walks the skins array and calls Reset and then CreateSkin for each
 * entry. CreateSkin writes the shared Settings and opens a sprite collection named from part and
 * skin. It then registers sprites with an anchor, collider type and attach points, opens an
 * animation collection, and adds clips whose frames name those sprites. Each trigger name goes
 * through DefineTrigger before the Frame chain that uses it. Each Trigger call comes right after
 * the Add of a frame, so it reads as marking that frame.
 */
using UnityEngine;

public class EvilTwin_Shotgun_DDD : tk2dDataDefinition
{
    public const string character = "EvilTwin";
    public const string part = "Shotgun";
    /// <summary>
    /// Each name here yields one pass of CreateSkin and so one pair of collections. An empty array
    /// makes Define add nothing, and a repeated name would add a second pair with the same
    /// collection names.
    /// </summary>
    public string[] skins = new string[] { "Default", "Nude" };
    
    
    public override void Define()
    {
        for (int i = 0; i < skins.Length; i++)
        {
            // Reset is called before every skin, including the first, so whatever it clears never
            // carries over from one skin's definitions into the next.
            Reset();
            CreateSkin(skins[i]);
        }
    }
    
    
    /// <summary>
    /// Only the collection names and their InputPath and OutputPath depend on skin. Every sprite,
    /// attach point and clip below is the same for each skin.
    /// </summary>
    private void CreateSkin(string skin)
    {
        
        
        
        // These Settings values take no skin argument and are written again on every pass, after
        // Reset.
        Settings.InputPath = "Custom Assets/sprites/Characters/EvilTwin/Shotgun";
        Settings.OutputPath = "Custom Assets/sprites/Characters/EvilTwin/Shotgun";
        Settings.PixelsPerMeter = 1.000000f;
        Settings.PadAmount = 1;
        Settings.DisableTrimming = true;
        Settings.DisableRotation = true;
        Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        Settings.Filter = FilterMode.Point;
        Settings.RemoveDuplicates = true;
        // The name joins character and part, with no separator before skin. For example, skin Nude
        // gives EvilTwin_ShotgunNude_Sprites.
        var col = SpriteCollection.Add("EvilTwin_Shotgun" + skin + "_Sprites");
        // For skin Nude these become ShotgunNude/images and ShotgunNude/Resources, so each skin
        // reads from and writes to its own folder.
        col.InputPath = part + skin + "/images";
        col.OutputPath = part + skin + "/Resources";
        
        // Every shotgun sprite except the dead ones carries a Super attach point. The two integers
        // vary per frame (counter_0 and counter_5 both use 38, 21, while frames 1 to 4 use x 26),
        // and the last two arguments stay 0.
        Sprite.Add("_shotgun_counter_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0, 0.000000f);
        Sprite.Add("_shotgun_counter_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 13, 0, 0.000000f);
        Sprite.Add("_shotgun_counter_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0, 0.000000f);
        Sprite.Add("_shotgun_counter_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 9, 0, 0.000000f);
        Sprite.Add("_shotgun_counter_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0, 0.000000f);
        Sprite.Add("_shotgun_counter_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0, 0.000000f);
        // One wildcard covers every dead image, which is why the dead clips below can name both
        // the left and the right dead sets. These sprites get no attach point.
        Sprite.Add("_shotgun_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        Sprite.Add("_shotgun_fire_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_fire_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_fire_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_fire_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_fire_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_fire_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0.000000f);
        // The left and right hurt sets share their last three Super points (45,37 then 45,38 then
        // 45,37) and differ only in frames 0 and 1.
        Sprite.Add("_shotgun_hurt_shot_to_left_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 41, 27, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_left_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 20, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_left_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_left_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_left_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_right_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_right_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 22, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_right_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_right_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0, 0.000000f);
        Sprite.Add("_shotgun_hurt_shot_to_right_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0.000000f);
        Sprite.Add("_shotgun_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 34, 0, 0.000000f);
        Sprite.Add("_shotgun_melee_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 40, 24, 0, 0.000000f);
        Sprite.Add("_shotgun_melee_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 17, 20, 0, 0.000000f);
        // melee_2 is the only sprite here with a second attach point, Impact at 43, 35. It is also
        // the frame that the Melee clip marks with Melee_hit.
        Sprite.Add("_shotgun_melee_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 30, 27, 0, 0.000000f).AttachPoint("Impact", 43, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_melee_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0, 0.000000f);
        Sprite.Add("_shotgun_stomped_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 36, 0, 0.000000f);
        Sprite.Add("_shotgun_stomped_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 41, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 34, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 36, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0.000000f);
        Sprite.Add("_shotgun_victory_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0.000000f);
        
        
        // Animations go to the same Resources folder as this skin's sprites, for example
        // ShotgunNude/Resources.
        var anim = AnimationCollection.Add("EvilTwin_Shotgun" + skin + "_Anims");
        anim.OutputPath = part + skin + "/Resources";
        
        
        // Six frames, counter_0 to counter_5, play once at 12 fps, taking 0.5 s. Range(0, 5)
        // matches the six counter sprites declared above.
        Clip.Add("Counter", "Once", 12.000000f);
        Frame.Add("_shotgun_counter_*").Range(0, 5);
        // In each dead clip LoopStart is the zero-based index of the last frame. Air frames 0 to 2
        // give indices 0 to 2 and LoopStart(2), so after one pass only the final frame repeats.
        Clip.Add("Dead_left_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_shotgun_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_fromground", "LoopSection", 8.000000f).LoopStart(3);
        // from_ground_0 comes first and the three air frames follow, giving four frames with
        // LoopStart(3) on the last one.
        Frame.Add("_shotgun_dead_left_from_ground_0").Add("_shotgun_dead_left_air_*").Range(0, 2);
        Clip.Add("Dead_left_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_shotgun_dead_left_to_ground_*").Range(0, 1);
        Clip.Add("Dead_right_air", "LoopSection", 8.000000f).LoopStart(2);
        Frame.Add("_shotgun_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_fromground", "LoopSection", 8.000000f).LoopStart(3);
        Frame.Add("_shotgun_dead_right_from_ground_0").Add("_shotgun_dead_right_air_*").Range(0, 2);
        Clip.Add("Dead_right_toground", "LoopSection", 8.000000f).LoopStart(1);
        Frame.Add("_shotgun_dead_right_to_ground_*").Range(0, 1);
        // Both Fire triggers are defined before the Fire clip whose frames refer to them.
        DefineTrigger("Fire_shot", string.Empty, 0, 0.000000f);
        DefineTrigger("Fire_shell", string.Empty, 1, 0.000000f);
        // Nine frames at 20 fps make the clip last 0.45 s. fire_4 shows twice and fire_5 three
        // times, which holds the end of the shot.
        Clip.Add("Fire", "Once", 20.000000f);
        // Fire_shot follows fire_0, so it marks the first frame at 0 s. Fire_shell follows the
        // second fire_5, the eighth frame, which starts at 7 / 20 = 0.35 s.
        Frame.Add("_shotgun_fire_0").Trigger("Fire_shot").Add("_shotgun_fire_1").Add("_shotgun_fire_2").Add("_shotgun_fire_3").Add("_shotgun_fire_4").Add("_shotgun_fire_4").Add("_shotgun_fire_5").Add("_shotgun_fire_5").Trigger("Fire_shell").Add("_shotgun_fire_5");
        Clip.Add("Idle", "Loop", 8.000000f);
        Frame.Add("_shotgun_idle_0");
        DefineTrigger("Melee_start", string.Empty, 65, 0.000000f);
        DefineTrigger("Melee_hit", string.Empty, 66, 0.000000f);
        Clip.Add("Melee", "Once", 12.000000f);
        // Seven frames at 12 fps take about 0.58 s. Melee_start marks melee_0, and Melee_hit marks
        // the first melee_2 (the third frame, at 2 / 12 ≈ 0.17 s), which then holds for three more
        // frames.
        Frame.Add("_shotgun_melee_0").Trigger("Melee_start").Add("_shotgun_melee_1").Add("_shotgun_melee_2").Trigger("Melee_hit").Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_3");
        // Seven frames at 8 fps take 0.875 s, with frame 2 shown three times in a row. Shot_right
        // repeats this layout with the right-hand sprites.
        Clip.Add("Shot_left", "Once", 8.000000f);
        Frame.Add("_shotgun_hurt_shot_to_left_0").Add("_shotgun_hurt_shot_to_left_1").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_3").Add("_shotgun_hurt_shot_to_left_4");
        Clip.Add("Shot_right", "Once", 8.000000f);
        Frame.Add("_shotgun_hurt_shot_to_right_0").Add("_shotgun_hurt_shot_to_right_1").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_3").Add("_shotgun_hurt_shot_to_right_4");
        Clip.Add("Stomped", "Once", 8.000000f);
        Frame.Add("_shotgun_stomped_*").Range(0, 1);
        // Six frames at 8 fps. LoopStart(5) is the last frame, so the clip ends by holding
        // victory_5.
        Clip.Add("Victory", "LoopSection", 8.000000f).LoopStart(5);
        Frame.Add("_shotgun_victory_*").Range(0, 5);
    }
}
