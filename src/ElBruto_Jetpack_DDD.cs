/// <summary>
/// Builds the ElBruto jetpack layer's tk2d sprite and animation definitions, once per skin. Define
/// walks the skins array and, for each entry, calls Reset and then CreateSkin. CreateSkin sets the
/// atlas settings, adds a sprite collection and its sprites, then adds an animation collection
/// followed by its clips and their frames. Collection names and paths are built from character,
/// part and the skin name, so every skin gets its own pair of outputs. Frames refer to images by
/// the same prefixes that the Sprite wildcards use.
/// </summary>
public class ElBruto_Jetpack_DDD : tk2dDataDefinition
{
    
    
    public const string character = "ElBruto";
    
    public const string part = "Jetpack";
    
    /// <summary>
    /// Define reads this array when it is called, and each entry produces one sprite collection and
    /// one animation collection, so adding a name here adds a skin whose image folder must exist.
    /// </summary>
    public string[] skins = new string[2] {
            "Default",
            "Nude"};
    
    public ElBruto_Jetpack_DDD()
    {
    }
    
    public override void Define()
    {
        // Each pass calls Reset before CreateSkin, and CreateSkin assigns every Settings field
        // itself, so one skin's atlas settings do not rely on values left by the previous pass.
        for (int i = 0; (i < skins.Length); i = (i + 1))
        {
            this.Reset();
            this.CreateSkin(skins[i]);
        }
    }
    
    private void CreateSkin(string skin)
    {
        // Atlas Settings
        this.Settings.InputPath = "Custom Assets/sprites/Characters/ElBruto/Jetpack";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/ElBruto/Jetpack";
        this.Settings.PixelsPerMeter = 1f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        this.Settings.Filter = UnityEngine.FilterMode.Point;
        this.Settings.RemoveDuplicates = true;
        // Sprite Outputs
        tk2dDDLNS.SpriteCollection newCollection_SpriteColl14 = this.SpriteCollection.Add(((((character + "_") 
                        + (part + (skin + "_Sprites"))))));
        // For skin "Nude" the collection is named "ElBruto_JetpackNude_Sprites" and reads from
        // "JetpackNude/images"; part and skin are joined with no separator.
        newCollection_SpriteColl14.InputPath = (part + (skin + "/images"));
        newCollection_SpriteColl14.OutputPath = (part + (skin + "/Resources"));
        // Only the burst and jetpacking sprites carry the Light attach point, and both place it at
        // 27, 42, so that point keeps the same position across those two animations.
        this.Sprite.Add("_jetpack_burst_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light", 27, 42, 0, 0f);
        this.Sprite.Add("_jetpack_counter_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_hurt_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_idle_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_jetpacking_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Light", 27, 42, 0, 0f);
        this.Sprite.Add("_jetpack_jumping_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_melee_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_stomped_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        this.Sprite.Add("_jetpack_victory_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        // Animation Output
        tk2dDDLNS.AnimationCollection newCollection_AnimationCo2 = this.AnimationCollection.Add(((((character + "_") 
                        + (part + (skin + "_Anims"))))));
        newCollection_AnimationCo2.OutputPath = (part + (skin + "/Resources"));
        // Burst and Counter play at 12 fps, while the remaining clips in this layer run at 8 fps.
        this.Clip.Add("Burst", "Once", 12f);
        this.Frame.Add("_jetpack_burst_*").Range(0, 4);
        this.Clip.Add("Counter", "Once", 12f);
        this.Frame.Add("_jetpack_counter_*").Range(0, 5);
        // LoopStart is a zero-based frame index, so with air frames 0 to 2 the clip has three
        // frames and its loop section is the last one.
        this.Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_jetpack_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
        // One from_ground frame is put in front of the air frames, so index 3 is air frame 2, the
        // same image the air clip loops on.
        this.Frame.Add("_jetpack_dead_left_from_ground_0").Add("_jetpack_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_jetpack_dead_left_to_ground_*").Range(0, 1);
        this.Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_jetpack_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
        this.Frame.Add("_jetpack_dead_right_from_ground_0").Add("_jetpack_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_jetpack_dead_right_to_ground_*").Range(0, 1);
        this.Clip.Add("Idle", "Single", 8f);
        this.Frame.Add("_jetpack_idle_0");
        // Jetpacking loops frames 0 to 3 and Jetpacking_Off plays 3 to 6 once, so frame 3 both
        // ends one clip and starts the other.
        this.Clip.Add("Jetpacking", "Loop", 8f);
        this.Frame.Add("_jetpack_jetpacking_*").Range(0, 3);
        this.Clip.Add("Jetpacking_Off", "Once", 8f);
        this.Frame.Add("_jetpack_jetpacking_*").Range(3, 6);
        this.Clip.Add("Shot_left", "Once", 8f);
        // Image 2 is listed three times so it holds for three ticks, 0.375 s at 8 fps, inside a
        // seven-frame clip of 0.875 s.
        this.Frame.Add("_jetpack_hurt_shot_to_left_0").Add("_jetpack_hurt_shot_to_left_1").Add("_jetpack_hurt_shot_to_left_2").Add("_jetpack_hurt_shot_to_left_2").Add("_jetpack_hurt_shot_to_left_2").Add("_jetpack_hurt_shot_to_left_3").Add("_jetpack_hurt_shot_to_left_4");
        this.Clip.Add("Shot_right", "Once", 8f);
        this.Frame.Add("_jetpack_hurt_shot_to_right_0").Add("_jetpack_hurt_shot_to_right_1").Add("_jetpack_hurt_shot_to_right_2").Add("_jetpack_hurt_shot_to_right_2").Add("_jetpack_hurt_shot_to_right_2").Add("_jetpack_hurt_shot_to_right_3").Add("_jetpack_hurt_shot_to_right_4");
        this.Clip.Add("Stomped", "Once", 8f);
        this.Frame.Add("_jetpack_stomped_*").Range(0, 1);
        this.Clip.Add("Victory", "LoopSection", 8f).LoopStart(5);
        this.Frame.Add("_jetpack_victory_*").Range(0, 5);
    }
}
