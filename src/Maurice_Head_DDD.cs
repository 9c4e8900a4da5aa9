/*
 * Builds the sprite and animation definitions for Maurice's head, for a single "Default" skin.
 * `Define` calls `Reset` then `CreateSkin`. That registers every head image through one wildcard,
 * with no attach points, and then defines the head clips by image name.
 */
using UnityEngine;

public class Maurice_Head_DDD : tk2dDataDefinition {

    public const string character = "Maurice";
    public const string part = "Head";

    /// <summary>
    /// A single entry, so `Define` runs `CreateSkin` once.
    /// </summary>
    public string[] skins = new string[1] { "Default" };

    public Maurice_Head_DDD() {}

    public override void Define()
    {
        for (int i=0; i<this.skins.Length; i++)
        {
            this.Reset();
            this.CreateSkin(this.skins[i]);
        }
    }

    /// <summary>
    /// Order matters here: settings, then sprites, then the animation collection, then clips. Every
    /// `Frame.Add` chain follows the `Clip.Add` it belongs to.
    /// </summary>
    void CreateSkin( string skin ) {
        this.Settings.InputPath = "Custom Assets/sprites/Characters/Maurice/Head";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/Maurice/Head";
        this.Settings.PixelsPerMeter = 1.0f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        this.Settings.Filter = FilterMode.Point;
        this.Settings.RemoveDuplicates = true;

        // == SpriteCollection definitions ==

        tk2dDDLNS.SpriteCollection collection = this.SpriteCollection.Add( "Maurice_Head" + skin +"_Sprites");
        // With skin "Default" the collection reads from "HeadDefault/images" and writes to
        // "HeadDefault/Resources".
        collection.InputPath = part + skin + "/images";
        collection.OutputPath = part + skin + "/Resources";

        // The pattern is built from `part`: "Head" lowercases to "head", giving "_head_*.png".
        // That single entry registers every head image with the same anchor and collider, and it
        // must keep matching the "_head_" prefix the clips below use.
        this.Sprite.Add("_" + part.ToLower() + "_*.png").Anchor( "MiddleCenter" ).ColliderType( tk2dSpriteCollectionDefinition.ColliderType.ForceNone );
        
        // == Animation definitions ==

        tk2dDDLNS.AnimationCollection anim = this.AnimationCollection.Add( "Maurice_Head" + skin + "_Anims" );
        anim.OutputPath = part + skin + "/Resources";
        
        this.Clip.Add( "Burst", "Once", 12 );
        // Four entries, burst_1, burst_2, then burst_3 twice, so the last image is held for an
        // extra step.
        this.Frame.Add( "_head_burst_1" ).
                   Add( "_head_burst_2" ).
                   Add( "_head_burst_3" ).
                   Add( "_head_burst_3" );

        this.Clip.Add( "Counter", "Once", 12 );
        this.Frame.Add( "_head_counter_*" ).Range( 0, 5 );

        this.Clip.Add( "Crouch", "Once", 8 );
        this.Frame.Add( "_head_jumping_crouch_*" ).Range( 0, 1 );

        this.Clip.Add( "Dead_left_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_head_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_fromground", "LoopSection", 8 ).LoopStart( 3 );
        // The extra from-ground frame makes four entries, so `LoopStart( 3 )` lands on the last
        // air frame.
        this.Frame.Add( "_head_dead_left_from_ground_0" ).Add( "_head_dead_left_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_left_toground", "LoopSection", 8 ).LoopStart( 1 );
        this.Frame.Add( "_head_dead_left_to_ground_*" ).Range( 0, 1 );

        this.Clip.Add( "Dead_right_air", "LoopSection", 8 ).LoopStart( 2 );
        this.Frame.Add( "_head_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_fromground", "LoopSection", 8 ).LoopStart( 3 );
        this.Frame.Add( "_head_dead_right_from_ground_0" ).Add( "_head_dead_right_air_*" ).Range( 0, 2 );

        this.Clip.Add( "Dead_right_toground", "LoopSection", 8 ).LoopStart( 1 );
        this.Frame.Add( "_head_dead_right_to_ground_*" ).Range( 0, 1 );
        
        this.Clip.Add( "Idle", "Loop", 8 );
        this.Frame.Add( "_head_idle_0" );

        this.Clip.Add( "Talking", "Loop", 8 );
        this.Frame.Add( "_head_talking_*" );

        this.Clip.Add( "Jumping_asc", "LoopSection", 16 ).LoopStart( 2 );
        this.Frame.Add( "_head_jumping_air_asc_*" ).Range( 0, 2 );

        this.Clip.Add( "Jumping_dsc", "LoopSection", 16 ).LoopStart( 1 );
        this.Frame.Add( "_head_jumping_air_dsc_*" ).Range( 0, 1 );

        this.Clip.Add( "Jumping_impulse", "Once", 16 );
        this.Frame.Add( "_head_jumping_impulse_*" ).Range( 0, 1 );

        this.Clip.Add( "Melee", "Once", 12 );
        // Seven entries, with melee_2 shown four times in a row between melee_1 and melee_3.
        this.Frame.Add( "_head_melee_0" ).
                   Add( "_head_melee_1" ).
                   Add( "_head_melee_2" ).
                   Add( "_head_melee_2" ).
                   Add( "_head_melee_2" ).
                   Add( "_head_melee_2" ).
                   Add( "_head_melee_3" );

        this.Clip.Add( "Shot_left", "Once", 8 );
        this.Frame.Add( "_head_hurt_shot_to_left_0" ).
                   Add( "_head_hurt_shot_to_left_1" ).
                   Add( "_head_hurt_shot_to_left_2" ).
                   Add( "_head_hurt_shot_to_left_2" ).
                   Add( "_head_hurt_shot_to_left_2" ).
                   Add( "_head_hurt_shot_to_left_3" ).
                   Add( "_head_hurt_shot_to_left_4" );

        this.Clip.Add( "Shot_right", "Once", 8 );
        this.Frame.Add( "_head_hurt_shot_to_right_0" ).
                   Add( "_head_hurt_shot_to_right_1" ).
                   Add( "_head_hurt_shot_to_right_2" ).
                   Add( "_head_hurt_shot_to_right_2" ).
                   Add( "_head_hurt_shot_to_right_2" ).
                   Add( "_head_hurt_shot_to_right_3" ).
                   Add( "_head_hurt_shot_to_right_4" );

        this.Clip.Add( "Stomped", "Once", 8 );
        this.Frame.Add( "_head_stomped_*" ).Range( 0, 1 );

        this.Clip.Add( "Victory", "LoopSection", 8 ).LoopStart( 5 );
        // Six victory frames, with `LoopStart( 5 )` repeating the last one.
        this.Frame.Add( "_head_victory_*" ).Range( 0, 5 );
    }
}
