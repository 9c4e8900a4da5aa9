/// <summary>
/// Builds the ElBruto legs layer's sprite and animation collections for each skin. It uses the same
/// Define loop as the other parts, calling Reset and then CreateSkin, which sets the atlas
/// settings, registers one wildcard sprite entry and then adds the clips. Most clip names also
/// appear in the jetpack layer with the same frame rates; the legs add jumping and running clips of
/// their own.
/// </summary>
public class ElBruto_Legs_DDD : tk2dDataDefinition
{
    
    
    public const string character = "ElBruto";
    
    public const string part = "Legs";
    
    public string[] skins = new string[2] {
            "Default",
            "Nude"};
    
    public ElBruto_Legs_DDD()
    {
    }
    
    public override void Define()
    {
        for (int i = 0; (i < skins.Length); i = (i + 1))
        {
            this.Reset();
            this.CreateSkin(skins[i]);
        }
    }
    
    private void CreateSkin(string skin)
    {
        // Atlas Settings
        this.Settings.InputPath = "Custom Assets/sprites/Characters/ElBruto/Legs";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/ElBruto/Legs";
        this.Settings.PixelsPerMeter = 1f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        this.Settings.Filter = UnityEngine.FilterMode.Point;
        this.Settings.RemoveDuplicates = true;
        // Sprite Outputs
        tk2dDDLNS.SpriteCollection newCollection_SpriteColl20 = this.SpriteCollection.Add(((((character + "_") 
                        + (part + (skin + "_Sprites"))))));
        newCollection_SpriteColl20.InputPath = (part + (skin + "/images"));
        newCollection_SpriteColl20.OutputPath = (part + (skin + "/Resources"));
        // No legs sprite gets an attach point, so one wildcard entry covers every image in the
        // folder instead of a list of per-state entries.
        this.Sprite.Add("_legs_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        // Animation Output
        tk2dDDLNS.AnimationCollection newCollection_AnimationCo3 = this.AnimationCollection.Add(((((character + "_") 
                        + (part + (skin + "_Anims"))))));
        newCollection_AnimationCo3.OutputPath = (part + (skin + "/Resources"));
        // Six counter frames at 12 fps make a 0.5 s clip.
        this.Clip.Add("Counter", "Once", 12f);
        this.Frame.Add("_legs_counter_*").Range(0, 5);
        this.Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_legs_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
        // Like the right one, the left from-ground clip uses the air wildcard before Range.
        // With LoopStart 3 the clip still needs four frames to reach its loop.
        this.Frame.Add("_legs_dead_left_from_ground_0").Add("_legs_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_legs_dead_left_to_ground_*").Range(0, 1);
        this.Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_legs_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
        this.Frame.Add("_legs_dead_right_from_ground_0").Add("_legs_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_legs_dead_right_to_ground_*").Range(0, 1);
        this.Clip.Add("Idle", "Single", 8f);
        this.Frame.Add("_legs_idle_0");
        this.Clip.Add("Jetpacking", "Loop", 8f);
        // Jetpacking shows a single still frame; Loop over one frame keeps that pose.
        this.Frame.Add("_legs_jetpacking_0");
        // The jumping clips run at 16 fps, twice the rate of the other legs clips; the ascent uses
        // frames 0 to 2 and loops on the last one.
        this.Clip.Add("Jumping_asc", "LoopSection", 16f).LoopStart(2);
        this.Frame.Add("_legs_jumping_air_asc_*").Range(0, 2);
        // The descent Range starts at 3, continuing the ascent numbering, so LoopStart 1 is the
        // second selected frame, image 4, not image 1.
        this.Clip.Add("Jumping_dsc", "LoopSection", 16f).LoopStart(1);
        this.Frame.Add("_legs_jumping_air_dsc_*").Range(3, 4);
        this.Clip.Add("Jumping_impulse", "Once", 16f);
        this.Frame.Add("_legs_jumping_impulse_*").Range(0, 1);
        // Eight frames, 0 to 7, at 8 fps give a running cycle of one second.
        this.Clip.Add("Running", "Loop", 8f);
        this.Frame.Add("_legs_running_*").Range(0, 7);
        this.Clip.Add("Shot_left", "Once", 8f);
        // This uses the same hold as the other layers' Shot clips: image 2 is repeated three
        // times, so the clip keeps seven frames and lasts as long as theirs.
        this.Frame.Add("_legs_hurt_shot_to_left_0").Add("_legs_hurt_shot_to_left_1").Add("_legs_hurt_shot_to_left_2").Add("_legs_hurt_shot_to_left_2").Add("_legs_hurt_shot_to_left_2").Add("_legs_hurt_shot_to_left_3").Add("_legs_hurt_shot_to_left_4");
        this.Clip.Add("Shot_right", "Once", 8f);
        this.Frame.Add("_legs_hurt_shot_to_right_0").Add("_legs_hurt_shot_to_right_1").Add("_legs_hurt_shot_to_right_2").Add("_legs_hurt_shot_to_right_2").Add("_legs_hurt_shot_to_right_2").Add("_legs_hurt_shot_to_right_3").Add("_legs_hurt_shot_to_right_4");
        this.Clip.Add("Stomped", "Once", 8f);
        this.Frame.Add("_legs_stomped_*").Range(0, 1);
        // With six frames, 0 to 5, and LoopStart 5, the clip plays through once and then stays on
        // frame 5.
        this.Clip.Add("Victory", "LoopSection", 8f).LoopStart(5);
        this.Frame.Add("_legs_victory_*").Range(0, 5);
    }
}
