/// <summary>
/// Builds the ElBruto shotgun layer's sprite and animation collections for each skin, using the
/// same Define loop of Reset followed by CreateSkin. Most shotgun images are registered one by one
/// so that each can carry its own Super attach point; only the dead images share a wildcard and get
/// none. The animation section defines named triggers ahead of the Fire and Melee clips and chains
/// them onto specific frames. This ties the shot, the shell and the melee hit to fixed frames, and
/// so to fixed times, within those clips.
/// </summary>
public class ElBruto_Shotgun_DDD : tk2dDataDefinition
{
    
    
    public const string character = "ElBruto";
    
    public const string part = "Shotgun";
    
    public string[] skins = new string[2] {
            "Default",
            "Nude"};
    
    public ElBruto_Shotgun_DDD()
    {
    }
    
    public override void Define()
    {
        // With two skins, this produces ElBruto_ShotgunDefault and ElBruto_ShotgunNude sprite and
        // animation collections.
        for (int i = 0; (i < skins.Length); i = (i + 1))
        {
            this.Reset();
            this.CreateSkin(skins[i]);
        }
    }
    
    private void CreateSkin(string skin)
    {
        // Atlas Settings
        this.Settings.InputPath = "Custom Assets/sprites/Characters/ElBruto/Shotgun";
        this.Settings.OutputPath = "Custom Assets/sprites/Characters/ElBruto/Shotgun";
        this.Settings.PixelsPerMeter = 1f;
        this.Settings.PadAmount = 1;
        this.Settings.DisableTrimming = true;
        this.Settings.DisableRotation = true;
        this.Settings.NormalGenerationMode = tk2dSpriteCollection.NormalGenerationMode.None;
        this.Settings.Filter = UnityEngine.FilterMode.Point;
        this.Settings.RemoveDuplicates = true;
        // Sprite Outputs
        tk2dDDLNS.SpriteCollection newCollection_SpriteColl18 = this.SpriteCollection.Add(((((character + "_") 
                        + (part + (skin + "_Sprites"))))));
        newCollection_SpriteColl18.InputPath = (part + (skin + "/images"));
        newCollection_SpriteColl18.OutputPath = (part + (skin + "/Resources"));
        // Counter frames 0 and 5 share Super at 38, 21, so the point starts and ends the clip in
        // the same place, while frames 1 to 4 move it to x 26 and y 9 to 13.
        this.Sprite.Add("_shotgun_counter_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0, 0f);
        this.Sprite.Add("_shotgun_counter_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 13, 0, 0f);
        this.Sprite.Add("_shotgun_counter_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0, 0f);
        this.Sprite.Add("_shotgun_counter_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 9, 0, 0f);
        this.Sprite.Add("_shotgun_counter_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 26, 10, 0, 0f);
        this.Sprite.Add("_shotgun_counter_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 21, 0, 0f);
        // The dead images share one wildcard and get no Super point, unlike every other shotgun
        // image listed here.
        this.Sprite.Add("_shotgun_dead_*.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone);
        // Images fire_3 to fire_5 share 46, 35, so the point stays steady over the closing frames
        // of the Fire clip, including the repeated ones.
        this.Sprite.Add("_shotgun_fire_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 35, 0, 0f);
        this.Sprite.Add("_shotgun_fire_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0, 0f);
        this.Sprite.Add("_shotgun_fire_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 35, 0, 0f);
        this.Sprite.Add("_shotgun_fire_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0f);
        this.Sprite.Add("_shotgun_fire_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0f);
        this.Sprite.Add("_shotgun_fire_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 46, 35, 0, 0f);
        // Hurt frames 2 to 4 sit at 45, 37 or 38 on both sides, while frames 0 and 1 differ
        // slightly between left and right.
        this.Sprite.Add("_shotgun_hurt_shot_to_left_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 41, 27, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_left_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 20, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_left_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_left_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_left_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_right_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_right_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 29, 22, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_right_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_right_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 38, 0, 0f);
        this.Sprite.Add("_shotgun_hurt_shot_to_right_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 37, 0, 0f);
        this.Sprite.Add("_shotgun_idle_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 34, 0, 0f);
        this.Sprite.Add("_shotgun_melee_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 40, 24, 0, 0f);
        this.Sprite.Add("_shotgun_melee_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 17, 20, 0, 0f);
        // Melee_2 is the only sprite with a second attach point, Impact at 43, 35, and it is also
        // the frame that carries the Melee_hit trigger.
        this.Sprite.Add("_shotgun_melee_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 30, 27, 0, 0f).AttachPoint("Impact", 43, 35, 0, 0f);
        this.Sprite.Add("_shotgun_melee_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 42, 26, 0, 0f);
        this.Sprite.Add("_shotgun_stomped_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 45, 36, 0, 0f);
        this.Sprite.Add("_shotgun_stomped_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 44, 41, 0, 0f);
        this.Sprite.Add("_shotgun_victory_0.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 34, 0, 0f);
        this.Sprite.Add("_shotgun_victory_1.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 35, 0, 0f);
        this.Sprite.Add("_shotgun_victory_2.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 43, 36, 0, 0f);
        // Victory frames 3 to 5 share 38, 27, and the clip loops on frame 5, so the point rests
        // there after the first pass.
        this.Sprite.Add("_shotgun_victory_3.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0f);
        this.Sprite.Add("_shotgun_victory_4.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0f);
        this.Sprite.Add("_shotgun_victory_5.png").Anchor("MiddleCenter").ColliderType(tk2dSpriteCollectionDefinition.ColliderType.ForceNone).AttachPoint("Super", 38, 27, 0, 0f);
        // Animation Output
        tk2dDDLNS.AnimationCollection newCollection_AnimationCo1 = this.AnimationCollection.Add(((((character + "_") 
                        + (part + (skin + "_Anims"))))));
        newCollection_AnimationCo1.OutputPath = (part + (skin + "/Resources"));
        // Counter runs six frames at 12 fps, 0.5 s, compared with 8 fps for most clips in this
        // layer.
        this.Clip.Add("Counter", "Once", 12f);
        this.Frame.Add("_shotgun_counter_*").Range(0, 5);
        this.Clip.Add("Dead_left_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_shotgun_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_fromground", "LoopSection", 8f).LoopStart(3);
        this.Frame.Add("_shotgun_dead_left_from_ground_0").Add("_shotgun_dead_left_air_*").Range(0, 2);
        this.Clip.Add("Dead_left_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_shotgun_dead_left_to_ground_*").Range(0, 1);
        this.Clip.Add("Dead_right_air", "LoopSection", 8f).LoopStart(2);
        this.Frame.Add("_shotgun_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_fromground", "LoopSection", 8f).LoopStart(3);
        this.Frame.Add("_shotgun_dead_right_from_ground_0").Add("_shotgun_dead_right_air_*").Range(0, 2);
        this.Clip.Add("Dead_right_toground", "LoopSection", 8f).LoopStart(1);
        this.Frame.Add("_shotgun_dead_right_to_ground_*").Range(0, 1);
        // Both fire triggers are defined before the Fire clip whose frames name them.
        this.DefineTrigger("Fire_shot", string.Empty, 0, 0f);
        this.DefineTrigger("Fire_shell", string.Empty, 1, 0f);
        // At 20 fps, Fire is the fastest clip in this layer.
        this.Clip.Add("Fire", "Once", 20f);
        // Each Trigger is chained after the frame it marks: Fire_shot sits on fire_0 at 0 s, and
        // Fire_shell on the second fire_5, index 7, at 7/20 = 0.35 s, in a ten-frame clip of 0.5
        // s. Repeating fire_4 and fire_5 stretches those poses and pushes the shell event later.
        this.Frame.Add("_shotgun_fire_0").Trigger("Fire_shot").Add("_shotgun_fire_1").Add("_shotgun_fire_2").Add("_shotgun_fire_3").Add("_shotgun_fire_4").Add("_shotgun_fire_4").Add("_shotgun_fire_5").Add("_shotgun_fire_5").Trigger("Fire_shell").Add("_shotgun_fire_5");
        // Idle loops its single frame here, where the jetpack and legs idle clips use Single.
        this.Clip.Add("Idle", "Loop", 8f);
        this.Frame.Add("_shotgun_idle_0");
        this.DefineTrigger("Melee_start", string.Empty, 65, 0f);
        this.DefineTrigger("Melee_hit", string.Empty, 66, 0f);
        this.Clip.Add("Melee", "Once", 12f);
        // Seven frames at 12 fps last about 0.58 s. Melee_start fires on the first frame and
        // Melee_hit on melee_2 at index 2, about 0.17 s in, and melee_2 is then held for three
        // more frames.
        this.Frame.Add("_shotgun_melee_0").Trigger("Melee_start").Add("_shotgun_melee_1").Add("_shotgun_melee_2").Trigger("Melee_hit").Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_2").Add("_shotgun_melee_3");
        this.Clip.Add("Shot_left", "Once", 8f);
        // Image 2 is repeated three times, the same pattern as the jetpack and legs Shot clips.
        this.Frame.Add("_shotgun_hurt_shot_to_left_0").Add("_shotgun_hurt_shot_to_left_1").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_2").Add("_shotgun_hurt_shot_to_left_3").Add("_shotgun_hurt_shot_to_left_4");
        this.Clip.Add("Shot_right", "Once", 8f);
        this.Frame.Add("_shotgun_hurt_shot_to_right_0").Add("_shotgun_hurt_shot_to_right_1").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_2").Add("_shotgun_hurt_shot_to_right_3").Add("_shotgun_hurt_shot_to_right_4");
        this.Clip.Add("Stomped", "Once", 8f);
        this.Frame.Add("_shotgun_stomped_*").Range(0, 1);
        // With LoopStart 5 on frames 0 to 5, the clip plays once and then stays on the last
        // victory pose.
        this.Clip.Add("Victory", "LoopSection", 8f).LoopStart(5);
        this.Frame.Add("_shotgun_victory_*").Range(0, 5);
    }
}
