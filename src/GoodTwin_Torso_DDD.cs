/*
 * Builds the sprite and animation definitions for the GoodTwin torso part, for each of the two
 * skins. `Define` runs `Reset` and then `CreateSkin` per skin. `CreateSkin` sets the shared
 * settings, registers the torso images with four attach points, "Legs", "Shotgun", "Head" and
 * "Jetpack", and then defines the torso clips. The idle and running frames are added one by one
 * because their attach points shift from frame to frame; the other images share (32, 32) and are
 * added by wildcard. The Counter and Victory clips chain trigger events declared just before them.
 */
using UnityEngine;

public class GoodTwin_Torso_DDD : tk2dDataDefinition {

    public const string character = "GoodTwin";
    public const string part = "Torso";

    /// <summary>
    /// There is one sprite and animation collection per entry, built in array order by `Define`.
    /// </summary>
    public string[] skins = new string[2] { "Default", "Nude" };

    public GoodTwin_Torso_DDD() {}

    /// <summary>
    /// `Reset` comes before every `CreateSkin` call, so the second skin starts its definitions
    /// right after a `Reset`.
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
    /// Runs in a fixed order: settings, the sprite collection and sprites, the animation
    /// collection, triggers, then clips. Each `Frame.Add` chain follows the `Clip.Add` it belongs
    /// to.
    /// </summary>
    void CreateSkin( string skin ) {
        // The literal paths are the same for both skins; only the collection paths below vary with
        // `skin`.
        this.Settings.InputPath = "Custom Assets/sprites/Characters/GoodTwin/Torso";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/GoodTwin/Torso";
        this.Settings.PixelsPerMeter = 1.0f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        // Point filtering, with trimming and rotation off, keeps the pixel layout the attach-point
        // coordinates are measured against.
        this.Settings.Filter = FilterMode.Point;
        this.Settings.RemoveDuplicates = true;

        // == SpriteCollection definitions ==

        tk2dDDLNS.SpriteCollection collection = this.SpriteCollection.Add( "GoodTwin_Torso" + skin +"_Sprites");
        // For skin "Default" this gives "TorsoDefault/images" and "TorsoDefault/Resources", and
        // the collection is named "GoodTwin_TorsoDefault_Sprites".
        collection.InputPath = part + skin + "/images";
        collection.OutputPath = part + skin + "/Resources";

        // Wildcard entries apply one setting to every matching image. All four attach points sit
        // at (32, 32) here, so parts attached to any counter frame do not move relative to the
        // torso.
        this.Sprite.Add("_torso_counter_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_dead_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_hurt_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        // The idle frames are listed one at a time because their points differ. "Legs" stays at
        // (32, 32) while "Shotgun", "Head" and "Jetpack" share a y that goes 32, 33, 34, 33 over
        // frames 0 to 3, so those three move together and the legs stay put.
        this.Sprite.Add("_torso_idle_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_idle_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 33, 0 ).
                    AttachPoint( "Head", 32, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 33, 0 );
        
        this.Sprite.Add("_torso_idle_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 34, 0 ).
                    AttachPoint( "Head", 32, 34, 0 ).
                    AttachPoint( "Jetpack", 32, 34, 0 );
        
        this.Sprite.Add("_torso_idle_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 33, 0 ).
                    AttachPoint( "Head", 32, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 33, 0 );
        
        this.Sprite.Add("_torso_jetpacking_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_jumping_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_melee_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        // In the running frames "Head" sits one unit right of the others (x 33 against 32). Frames
        // 3 and 7 drop "Legs", "Shotgun" and "Jetpack" to y 31 and "Head" to 32, while frames 1
        // and 5 raise all but "Legs" by one.
        this.Sprite.Add("_torso_running_0.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 33, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_running_1.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 33, 0 ).
                    AttachPoint( "Head", 33, 34, 0 ).
                    AttachPoint( "Jetpack", 32, 33, 0 );
        
        this.Sprite.Add("_torso_running_2.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 33, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_running_3.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 31, 0 ).
                    AttachPoint( "Shotgun", 32, 31, 0 ).
                    AttachPoint( "Head", 33, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 31, 0 );
        
        this.Sprite.Add("_torso_running_4.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 33, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_running_5.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 33, 0 ).
                    AttachPoint( "Head", 33, 34, 0 ).
                    AttachPoint( "Jetpack", 32, 33, 0 );
        
        this.Sprite.Add("_torso_running_6.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 33, 33, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_running_7.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 31, 0 ).
                    AttachPoint( "Shotgun", 32, 31, 0 ).
                    AttachPoint( "Head", 33, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 31, 0 );
        
        this.Sprite.Add("_torso_stomped_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        this.Sprite.Add("_torso_victory_*.png").
                    Anchor( "MiddleCenter" ).
                    ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone ).
                    AttachPoint( "Legs", 32, 32, 0 ).
                    AttachPoint( "Shotgun", 32, 32, 0 ).
                    AttachPoint( "Head", 32, 32, 0 ).
                    AttachPoint( "Jetpack", 32, 32, 0 );
        
        // == Animation definitions ==

        tk2dDDLNS.AnimationCollection anim = this.AnimationCollection.Add( "GoodTwin_Torso" + skin + "_Anims" );
        // The animation collection shares the per-skin "Resources" folder with the sprite
        // collection.
        anim.OutputPath = part + skin + "/Resources";
        
        // The three counter triggers are declared before the Counter clip. Their numeric arguments
        // are consecutive (32, 33, 34), but their meaning is not defined here.
        this.DefineTrigger( "Counter_before", string.Empty, 32 );
        this.DefineTrigger( "Counter", string.Empty, 33 );
        this.DefineTrigger( "Counter_after", string.Empty, 34 );

        this.Clip.Add( "Counter", "Once", 12 );
        // This is six frames, counter_0 to counter_5. "Counter_before" is chained after counter_3,
        // "Counter" after counter_4, and "Counter_after" after counter_5, so each of the last
        // three images carries one trigger.
        this.Frame.Add( "_torso_counter_0" ).
                   Add( "_torso_counter_1" ).
                   Add( "_torso_counter_2" ).
                   Add( "_torso_counter_3" ).
                   Trigger( "Counter_before" ).
                   Add( "_torso_counter_4" ).
                   Trigger( "Counter" ).
                   Add( "_torso_counter_5" ).
                   Trigger( "Counter_after" );
        
        this.Clip.Add( "Dead_left_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_torso_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_fromground", "LoopSection", 8 ).LoopStart( 3 );
        // The from-ground frame comes before the three air frames, so `LoopStart( 3 )` (rather
        // than 2) still marks the last air frame.
        this.Frame.Add( "_torso_dead_left_from_ground_0" ).Add( "_torso_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_toground", "LoopSection", 8 ).LoopStart( 1 );
        this.Frame.Add( "_torso_dead_left_to_ground_*" ).Range( 0, 1 );

        this.Clip.Add( "Dead_right_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_torso_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_fromground", "LoopSection", 8 ).LoopStart( 3 );
        this.Frame.Add( "_torso_dead_right_from_ground_0" ).Add( "_torso_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_toground", "LoopSection", 8 ).LoopStart( 1 );
        this.Frame.Add( "_torso_dead_right_to_ground_*" ).Range( 0, 1 );
        
        this.Clip.Add( "Idle", "Loop", 8 );
        // `Range( 0, 3 )` covers the four idle images added one by one above.
        this.Frame.Add( "_torso_idle_*" ).Range( 0, 3 );
        
        this.Clip.Add( "Jetpacking", "Loop", 8 );
        this.Frame.Add( "_torso_jetpacking_0" );

        this.Clip.Add( "Jumping_asc", "LoopSection", 16 ).LoopStart( 2 );
        // The ascending jump has three frames and loops from the last one. The descending jump
        // below has two frames and loops from its second.
        this.Frame.Add( "_torso_jumping_air_asc_*" ).Range( 0, 2 );

        this.Clip.Add( "Jumping_dsc", "LoopSection", 16 ).LoopStart( 1 );
        this.Frame.Add( "_torso_jumping_air_dsc_*" ).Range( 0, 1 );

        this.Clip.Add( "Jumping_impulse", "Once", 16 );
        // The impulse clip ends on `_torso_idle_0`, so after its two impulse frames the torso is
        // left in the first idle pose.
        this.Frame.Add( "_torso_jumping_impulse_0" ).
                   Add( "_torso_jumping_impulse_1" ).
                   Add( "_torso_idle_0" );

        this.Clip.Add( "Melee", "Once", 8 );
        // This clip shows only the first idle image.
        this.Frame.Add( "_torso_idle_0" );

        this.Clip.Add( "Running", "Loop", 8 );
        // `Range( 0, 7 )` covers the eight running images, running_0 to running_7, each defined
        // above with its own attach points.
        this.Frame.Add( "_torso_running_*" ).Range( 0, 7 );

        this.Clip.Add( "Shot_left", "Once", 8 );
        // Seven entries, with image 2 held for three of them. Shot_right below uses the same
        // pattern.
        this.Frame.Add( "_torso_hurt_shot_to_left_0" ).
                   Add( "_torso_hurt_shot_to_left_1" ).
                   Add( "_torso_hurt_shot_to_left_2" ).
                   Add( "_torso_hurt_shot_to_left_2" ).
                   Add( "_torso_hurt_shot_to_left_2" ).
                   Add( "_torso_hurt_shot_to_left_3" ).
                   Add( "_torso_hurt_shot_to_left_4" );

        this.Clip.Add( "Shot_right", "Once", 8 );
        this.Frame.Add( "_torso_hurt_shot_to_right_0" ).
                   Add( "_torso_hurt_shot_to_right_1" ).
                   Add( "_torso_hurt_shot_to_right_2" ).
                   Add( "_torso_hurt_shot_to_right_2" ).
                   Add( "_torso_hurt_shot_to_right_2" ).
                   Add( "_torso_hurt_shot_to_right_3" ).
                   Add( "_torso_hurt_shot_to_right_4" );

        this.Clip.Add( "Stomped", "Once", 8 );
        this.Frame.Add( "_torso_stomped_*" ).Range( 0, 1 );

        // "Victory" is declared just before the Victory clip, which chains it.
        this.DefineTrigger( "Victory", string.Empty, 74 );

        this.Clip.Add( "Victory", "LoopSection", 8 ).LoopStart( 5 );
        // Frames 0 to 4 come from the range, and victory_5 is added on its own so the "Victory"
        // trigger can be chained to it. That makes six entries, and `LoopStart( 5 )` repeats
        // victory_5.
        this.Frame.Add( "_torso_victory_*" ).Range( 0, 4 ).
                   Add( "_torso_victory_5" ).Trigger( "Victory" );
    }
}
