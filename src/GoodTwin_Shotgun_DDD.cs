/*
 * Builds the sprite and animation definitions for the GoodTwin shotgun part, once for each name in
 * `skins`. `Define` walks the skin list, calls `Reset`, then `CreateSkin`, which fills `Settings`,
 * adds a sprite collection, and registers every shotgun image with its anchor, collider and
 * "Super" attach point. It then adds an animation collection whose clips reference those images by
 * name. The clips name trigger events declared with `DefineTrigger`. Each name passed to
 * `Frame.Add` has to match an image added through `Sprite.Add`, directly or through a wildcard.
 */
using UnityEngine;

public class GoodTwin_Shotgun_DDD : tk2dDataDefinition {

    public const string character = "GoodTwin";
    public const string part = "Shotgun";

    /// <summary>
    /// Each entry produces a separate sprite collection and animation collection, so the two
    /// entries here make `Define` run `CreateSkin` twice. Adding a name here also needs a matching
    /// folder, such as "ShotgunNude/images" for "Nude".
    /// </summary>
    public string[] skins = new string[2] { "Default", "Nude" };

    public GoodTwin_Shotgun_DDD() {}

    /// <summary>
    /// Runs the skins in array order. On every pass, `Reset` is called before `CreateSkin`, so each
    /// skin's definitions begin right after a `Reset` rather than directly after the previous
    /// skin's calls.
    /// </summary>
    public override void Define()
    {
        for (int i=0; i<this.skins.Length; i++)
        {
            this.Reset();
            this.CreateSkin(this.skins[i]);
        }
    }

    /// <summary>
    /// Emits one full skin in a fixed order: settings, then the sprite collection and its sprites,
    /// then the animation collection, trigger definitions and clips. Every clip's frame list sits
    /// right after its `Clip.Add` call, and each trigger is defined before the clip that chains it.
    /// </summary>
    void CreateSkin( string skin ) {
        // Both paths are literals. They are the same for every skin; only the per-collection paths
        // below change with `skin`.
        this.Settings.InputPath = "Custom Assets/sprites/Characters/GoodTwin/Shotgun";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/GoodTwin/Shotgun";
        this.Settings.PixelsPerMeter = 1.0f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        // Point filtering samples the nearest texel without blending. With trimming and rotation
        // disabled, each frame keeps its authored pixel layout, which the attach-point coordinates
        // below depend on.
        this.Settings.Filter = FilterMode.Point;
        this.Settings.RemoveDuplicates = true;

        // == SpriteCollection definitions ==

        tk2dDDLNS.SpriteCollection collection = this.SpriteCollection.Add( "GoodTwin_Shotgun" + skin +"_Sprites");
        // The part and skin are joined with no separator. For skin "Nude" this gives
        // "ShotgunNude/images" and "ShotgunNude/Resources", and the collection is named
        // "GoodTwin_ShotgunNude_Sprites".
        collection.InputPath = part + skin + "/images";
        collection.OutputPath = part + skin + "/Resources";

        // Each sprite is built as a chain of calls on the value returned by `Sprite.Add`. The
        // counter frames share one anchor and collider setting and differ only in the "Super"
        // point: frames 0 and 5 use (38, 21), while frames 1 to 4 sit around x 26.
        this.Sprite.Add("_shotgun_counter_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 38, 21, 0 );
        
        this.Sprite.Add("_shotgun_counter_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 26, 13, 0 );
        
        this.Sprite.Add("_shotgun_counter_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 26, 10, 0 );
        
        this.Sprite.Add("_shotgun_counter_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 26, 9, 0 );
        
        this.Sprite.Add("_shotgun_counter_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 26, 10, 0 );
        
        this.Sprite.Add("_shotgun_counter_5.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 38, 21, 0 );
        
        // One wildcard entry covers every dead image, including the left/right air and ground
        // frames the Dead clips name later. It sets no attach point, unlike the other shotgun
        // sprites.
        this.Sprite.Add("_shotgun_dead_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );

        // The fire frames keep "Super" at y 35 while x moves from 44 to 46. Frames 3, 4 and 5
        // share (46, 35).
        this.Sprite.Add("_shotgun_fire_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 44, 35, 0 );
        
        this.Sprite.Add("_shotgun_fire_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 43, 35, 0 );
        
        this.Sprite.Add("_shotgun_fire_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 35, 0 );
        
        this.Sprite.Add("_shotgun_fire_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 46, 35, 0 );
        
        this.Sprite.Add("_shotgun_fire_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 46, 35, 0 );
        
        this.Sprite.Add("_shotgun_fire_5.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 46, 35, 0 );

        // The left and right hurt frames are listed separately because their "Super" points differ
        // slightly in frames 0 and 1: (41, 27) against (42, 26), and (29, 20) against (29, 22).
        this.Sprite.Add("_shotgun_hurt_shot_to_left_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 41, 27, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_left_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 29, 20, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_left_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 37, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_left_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 38, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_left_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 37, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_right_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 42, 26, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_right_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 29, 22, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_right_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 37, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_right_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 38, 0 );
        
        this.Sprite.Add("_shotgun_hurt_shot_to_right_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 37, 0 );
        
        this.Sprite.Add("_shotgun_idle_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 34, 0 );

        this.Sprite.Add("_shotgun_melee_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 40, 24, 0 );
        
        this.Sprite.Add("_shotgun_melee_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 17, 20, 0 );
        
        // This is the only shotgun sprite with a second attach point, "Impact". The Melee clip
        // chains its "Melee_hit" trigger right after this image.
        this.Sprite.Add("_shotgun_melee_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 30, 27, 0 ).
                    AttachPoint( "Impact", 43, 35, 0 );
        
        this.Sprite.Add("_shotgun_melee_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 42, 26, 0 );

        this.Sprite.Add("_shotgun_stomped_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 45, 36, 0 );
        
        this.Sprite.Add("_shotgun_stomped_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 44, 41, 0 );

        this.Sprite.Add("_shotgun_victory_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 43, 34, 0 );
        
        this.Sprite.Add("_shotgun_victory_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 43, 35, 0 );
        
        this.Sprite.Add("_shotgun_victory_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 43, 36, 0 );
        
        this.Sprite.Add("_shotgun_victory_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 38, 27, 0 );
        
        this.Sprite.Add("_shotgun_victory_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 38, 27, 0 );
        
        this.Sprite.Add("_shotgun_victory_5.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Super", 38, 27, 0 );
        
        // == Animation definitions ==

        tk2dDDLNS.AnimationCollection anim = this.AnimationCollection.Add( "GoodTwin_Shotgun" + skin + "_Anims" );
        // The animation output goes to the same per-skin "Resources" folder as the sprite
        // collection, for example "ShotgunDefault/Resources".
        anim.OutputPath = part + skin + "/Resources";
        
        this.Clip.Add( "Counter", "Once", 12 );
        // The wildcard plus `Range( 0, 5 )` covers the six counter images, `_shotgun_counter_0` to
        // `_5`, each added above with its own attach point.
        this.Frame.Add( "_shotgun_counter_*" ).Range( 0, 5 );

        // The air clips cover three frames (`Range( 0, 2 )`), and `LoopStart( 2 )` names the last
        // of them.
        this.Clip.Add( "Dead_left_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_shotgun_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_fromground", "LoopSection", 8 ).LoopStart( 3 );
        // One extra "from ground" frame comes before the three air frames. That makes four
        // entries, so the loop start moves from 2 to 3 and still lands on the last air frame.
        this.Frame.Add( "_shotgun_dead_left_from_ground_0" ).Add( "_shotgun_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_toground", "LoopSection", 8 ).LoopStart( 1 );
        // The to-ground clips have two frames, and `LoopStart( 1 )` names the second.
        this.Frame.Add( "_shotgun_dead_left_to_ground_*" ).Range( 0, 1 );

        this.Clip.Add( "Dead_right_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_shotgun_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_fromground", "LoopSection", 8 ).LoopStart( 3 );
        this.Frame.Add( "_shotgun_dead_right_from_ground_0" ).Add( "_shotgun_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_toground", "LoopSection", 8 ).LoopStart( 1 );
        this.Frame.Add( "_shotgun_dead_right_to_ground_*" ).Range( 0, 1 );

        // These trigger names are declared before the Fire clip chains them. The numeric third
        // arguments differ per trigger, and their meaning is not defined here.
        this.DefineTrigger( "Fire_shot", string.Empty, 0 );
        this.DefineTrigger( "Fire_shell", string.Empty, 1 );

        this.Clip.Add( "Fire", "Once", 20 );
        // The frame list has nine entries: fire_0 to fire_3 once each, fire_4 twice and fire_5
        // three times, so the last two images are held longer. "Fire_shot" is chained right after
        // fire_0, and "Fire_shell" right after the second fire_5.
        this.Frame.Add( "_shotgun_fire_0" ).
                   Trigger( "Fire_shot" ).
                   Add( "_shotgun_fire_1" ).
                   Add( "_shotgun_fire_2" ).
                   Add( "_shotgun_fire_3" ).
                   Add( "_shotgun_fire_4" ).
                   Add( "_shotgun_fire_4" ).
                   Add( "_shotgun_fire_5" ).
                   Add( "_shotgun_fire_5" ).
                   Trigger( "Fire_shell" ).
                   Add( "_shotgun_fire_5" );

        this.Clip.Add( "Idle", "Loop", 8 );
        // The idle loop has a single frame.
        this.Frame.Add( "_shotgun_idle_0" );

        // The melee triggers are declared here, directly before the Melee clip that chains them.
        this.DefineTrigger( "Melee_start", string.Empty, 65 );
        this.DefineTrigger( "Melee_hit", string.Empty, 66 );

        this.Clip.Add( "Melee", "Once", 12 );
        // The list has eight entries: melee_0, melee_1, melee_2 four times, then melee_3.
        // "Melee_start" is chained after melee_0, and "Melee_hit" after the first melee_2, the
        // image that carries the "Impact" point.
        this.Frame.Add( "_shotgun_melee_0" ).
                   Trigger( "Melee_start" ).
                   Add( "_shotgun_melee_1" ).
                   Add( "_shotgun_melee_2" ).
                   Trigger( "Melee_hit" ).
                   Add( "_shotgun_melee_2" ).
                   Add( "_shotgun_melee_2" ).
                   Add( "_shotgun_melee_2" ).
                   Add( "_shotgun_melee_3" );

        this.Clip.Add( "Shot_left", "Once", 8 );
        // The hurt clip has seven entries. Image 2 is repeated three times, so the middle pose
        // lasts three of the seven steps; Shot_right follows the same pattern.
        this.Frame.Add( "_shotgun_hurt_shot_to_left_0" ).
                   Add( "_shotgun_hurt_shot_to_left_1" ).
                   Add( "_shotgun_hurt_shot_to_left_2" ).
                   Add( "_shotgun_hurt_shot_to_left_2" ).
                   Add( "_shotgun_hurt_shot_to_left_2" ).
                   Add( "_shotgun_hurt_shot_to_left_3" ).
                   Add( "_shotgun_hurt_shot_to_left_4" );

        this.Clip.Add( "Shot_right", "Once", 8 );
        this.Frame.Add( "_shotgun_hurt_shot_to_right_0" ).
                   Add( "_shotgun_hurt_shot_to_right_1" ).
                   Add( "_shotgun_hurt_shot_to_right_2" ).
                   Add( "_shotgun_hurt_shot_to_right_2" ).
                   Add( "_shotgun_hurt_shot_to_right_2" ).
                   Add( "_shotgun_hurt_shot_to_right_3" ).
                   Add( "_shotgun_hurt_shot_to_right_4" );

        this.Clip.Add( "Stomped", "Once", 8 );
        // The two stomped images, 0 and 1, are matched by the wildcard and range.
        this.Frame.Add( "_shotgun_stomped_*" ).Range( 0, 1 );

        // The six victory frames, 0 to 5, play once, then `LoopStart( 5 )` makes the last one
        // repeat.
        this.Clip.Add( "Victory", "LoopSection", 8 ).LoopStart( 5 );
        this.Frame.Add( "_shotgun_victory_*" ).Range( 0, 5 );
    }
}
