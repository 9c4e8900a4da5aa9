// The host's part for the match: the CharacterSelect scene (character, team and level panels), the
// level scenes (LevelDM and the practice level), Arcade, ChapterTitle, ChapterResults and Victory, and
// the prefabs their scripts instantiate. The animation clips carry the events their editor clips
// call (the countdown's end, the winner's pause, the timeout's end). Plain objects with the
// components the code gets from them; no game logic lives here.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the prefabs that the match scenes' scripts instantiate or load by name. LevelScene
    /// loads Winner, DrawGame and Timeout through Resources.Load, and CharacterSelectScene loads
    /// CharacterSelector the same way; each casts the result to GameObject and dereferences it at
    /// once, so this method has to run before those scenes are built.
    /// </summary>
    static void MatchPrefabs()
    {
        // A slot of the character select screen.
        GameObject selector = Prefab("CharacterSelector");
        foreach (string name in new[] { "Picture", "Lock", "SpritePlayer" }) Child(selector, name, typeof(tk2dSprite));
        foreach (string name in new[] { "Cursor", "CursorPlayer" }) Child(selector, name, typeof(tk2dSlicedSprite));
        foreach (string name in new[] { "PressAKey", "Ready", "CharacterName" }) Child(selector, name, typeof(tk2dTextMesh));
        GameObject skills = Child(Child(selector, "Info"), "Skills");
        // Four skill rows with no rate row, each a named node holding a "Clipped Sprite". For
        // example, "SkillFire" ends up at Info/Skills/SkillFire/Clipped Sprite.
        foreach (string skill in new[] { "SkillSpeed", "SkillRange", "SkillFire", "SkillMelee" }) Child(Child(skills, skill), "Clipped Sprite", typeof(tk2dClippedSprite));
        GameObject bio = Child(selector, "Bio");
        Child(bio, "Description", typeof(tk2dTextMesh));
        Child(bio, "SuperDescription", typeof(tk2dTextMesh));
        GameObject tms = Child(selector, "Tms");
        foreach (string name in new[] { "SelectTm", "UnselectTm", "StatsTm", "RandomTm" }) Child(tms, name, typeof(tk2dTextMesh));
        // The handler is added after every child exists, so when its Awake runs on the prefab
        // object it already sees the full hierarchy.
        selector.AddComponent<CharacterSelectorHandler>();

        // The notice of a pad plugged in or out, shown on the scene's GUI camera.
        GameObject message = Prefab("SystemMessage");
        GameObject messageRoot = Child(message, "Root");
        Child(messageRoot, "Message", typeof(tk2dTextMesh));
        Child(messageRoot, "Object", typeof(tk2dTextMesh));
        message.AddComponent<SystemMessage>();

        GameObject quit = Prefab("QuitPopup", typeof(tk2dSprite));
        Child(quit, "Cancel", typeof(tk2dTextMesh));
        Child(quit, "Quit", typeof(tk2dTextMesh));
        // Prefab returns the new root, so the nesting hangs the "Sprite" child directly under the
        // TeamCursor prefab; LevelImage gets its "Lock" the same way.
        Child(Prefab("TeamCursor", typeof(tk2dSlicedSprite)), "Sprite", typeof(tk2dSprite));
        Child(Prefab("LevelImage", typeof(tk2dSprite)), "Lock", typeof(tk2dSprite));

        // The fight's banners: the round's winner (and a draw), the time out.
        foreach (string name in new[] { "Winner", "DrawGame" })
            Clipped(Prefab(name, typeof(tk2dSprite)), Clip("WinnerAnimation", 1f, (1f, "pause")), false).AddComponent<WinnerAnimationScript>();
        // Timeout plays as soon as it is enabled: "shake" fires at 0.3 s and "stop" at 1 s, the
        // end of the clip.
        Clipped(Prefab("Timeout", typeof(tk2dSprite)), Clip("TimeoutAnimation", 1f, (0.3f, "shake"), (1f, "stop")), true).AddComponent<TimeoutAnimationScript>();
        Prefab("SuperRay", typeof(tk2dSprite), typeof(SuperRayMovement));

        GameObject loot = Prefab("Loot", typeof(tk2dSprite), typeof(Rigidbody2D), typeof(LootItem));
        // The root's box is a trigger, so it reports overlaps without blocking.
        loot.AddComponent<BoxCollider2D>().isTrigger = true;
        // What it lands with.
        Child(loot, "Solid", typeof(BoxCollider2D));
        GameObject lootHud = Prefab("LootHUD");
        Child(lootHud, "Gauge", typeof(tk2dRadialSprite));
        Child(lootHud, "Score", typeof(tk2dTextMesh));
        lootHud.AddComponent<LootHUDHandler>();

        GameObject popup = Prefab("AchievementPopup", typeof(tk2dSprite));
        Child(popup, "Title", typeof(tk2dTextMesh));
        // The window title reads as a localized mesh, while the other popup texts are plain text
        // meshes.
        LocalizedMesh(Child(popup, "WindowTitle"), "%1");
        Child(popup, "Description", typeof(tk2dTextMesh));
        GameObject progress = Child(popup, "Progress");
        Child(progress, "Bar", typeof(tk2dClippedSprite));
        Child(progress, "Text", typeof(tk2dTextMesh));
        Icon(popup);
        popup.AddComponent<AchievementPopup>();
        GameObject reward = Prefab("RewardPopup", typeof(tk2dSprite));
        Child(reward, "Title", typeof(tk2dTextMesh));
        Child(reward, "Image", typeof(tk2dSprite));
        Icon(reward);
        reward.AddComponent<RewardPopup>();

        // The party story: its run manager, a player's stats, and the results screen's panel.
        Prefab("StoryManager", typeof(StoryModeManager));
        Prefab("IngameStatsHandler", typeof(IngameStatsHandler));
        Prefab("StatStar", typeof(tk2dSprite), typeof(StatStar));
        Prefab("Reward", typeof(tk2dSprite));
        PlayerStatsPrefab();
    }

    static void Icon(GameObject a_parent)
    {
        // The icon holds its own sprite collection data, and on the next line the sprite is
        // pointed at that data on the same object. Each popup's icon therefore has a collection of
        // its own instead of one loaded from Resources.
        GameObject icon = Child(a_parent, "Icon", typeof(tk2dSprite), typeof(tk2dSpriteCollectionData));
        icon.GetComponent<tk2dSprite>().Collection = icon.GetComponent<tk2dSpriteCollectionData>();
    }

    static void PlayerStatsPrefab()
    {
        GameObject view = Prefab("PlayerStats");
        Child(view, "Face", typeof(tk2dSprite));
        Child(view, "SpritePlayer", typeof(tk2dSprite));
        Child(view, "StarsAnchor");
        Child(view, "RewardsAnchor");
        Child(view, "PressAKey", typeof(tk2dTextMesh));
        Child(view, "RewardTm", typeof(tk2dTextMesh));
        GameObject stats = Child(view, "Stats");
        // The winner line carries two star anchors of its own, next to the single anchor each stat
        // value gets below.
        GameObject winner = Child(stats, "WinnerTm", typeof(tk2dTextMesh));
        Child(winner, "StarAnchor1");
        Child(winner, "StarAnchor2");
        Child(stats, "TotalStarTm", typeof(tk2dTextMesh));
        GameObject finals = Child(view, "Finals");
        Child(finals, "TotalStarFinal", typeof(tk2dSprite));
        Child(finals, "TotalStarTmFinal", typeof(tk2dTextMesh));
        // Each stat makes four text meshes: a label and a value under Stats, plus their final
        // copies under Finals. For example, "Kill" gives KillTm, StatKillTm with a StarAnchor
        // child, KillTmFinal and StatKillTmFinal.
        foreach (string stat in new[] { "Kill", "Combo", "Block", "Counter", "Flight" })
        {
            Child(stats, stat + "Tm", typeof(tk2dTextMesh));
            Child(Child(stats, "Stat" + stat + "Tm", typeof(tk2dTextMesh)), "StarAnchor");
            Child(finals, stat + "TmFinal", typeof(tk2dTextMesh));
            Child(finals, "Stat" + stat + "TmFinal", typeof(tk2dTextMesh));
        }
        view.AddComponent<PlayerStatsViewHandler>();
    }

    /// <summary>A clip of that length whose events call the named functions at their times.</summary>
    static AnimationClip Clip(string a_name, float a_length, params (float time, string function)[] a_events)
    {
        var clip = new AnimationClip { name = a_name, length = a_length };
        // Events are added in the order given, with times in seconds. For example,
        // Clip("TimeoutAnimation", 1f, (0.3f, "shake"), (1f, "stop")) gives a 1-second clip that
        // calls shake at 0.3 s and stop at its very end.
        foreach (var e in a_events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
        return clip;
    }

    static GameObject Clipped(GameObject a_go, AnimationClip a_clip, bool a_automatic)
    {
        // Adds an Animation with the clip as its default. a_automatic chooses between playing it
        // on enable and waiting for a script to play it. The same object is returned so the caller
        // can chain AddComponent.
        Animation animation = a_go.AddComponent<Animation>();
        animation.clip = a_clip;
        animation.playAutomatically = a_automatic;
        return a_go;
    }

    /// <summary>
    /// Three panels under CharacterSelectPanelManager. The team panel is awake from the start (its
    /// manager skips the first enable); the others wake when first shown. Each of the character and
    /// team panels holds the "SceneManager" the fighters and selectors of that panel look up.
    /// </summary>
    static void CharacterSelectScene()
    {
        new GameObject("PoolManager").AddComponent<PoolManager>();
        Fade("FadePixel");
        Fade("FadePixelFlash");
        new GameObject("tk2dGUICamera").AddComponent<Camera>().gameObject.AddComponent<tk2dCamera>();
        new GameObject("CenterPoint");
        LocalizedMesh(new GameObject("StartSelectTm"), "%1");

        GameObject root = new GameObject("PanelManager");
        // The root stays inactive while the panel manager, its fields and its panels are wired, so
        // the Awake and OnEnable of the components added here only run at the activation below,
        // once m_panels and m_LevelPanelName are set.
        root.SetActive(false);
        CharacterSelectPanelManager panels = root.AddComponent<CharacterSelectPanelManager>();
        panels.m_LevelPanelName = "PanelLevel";

        GameObject character = Child(root, "PanelCharacter");
        character.SetActive(false);
        // The selector prefab comes from MatchPrefabs; if it is missing, the cast of the null
        // result throws at .transform.
        Child(character, "SceneManager").AddComponent<CharacterSelectManager>().characterSelectLeftPrefab = ((GameObject)Resources.Load("CharacterSelector")).transform;
        // The VS clip calls Shake halfway through, at 0.5 s, and stop at 1 s. It waits to be
        // played.
        Clipped(Child(character, "VSAnim"), Clip("VSAnimation", 1f, (0.5f, "Shake"), (1f, "stop")), false).AddComponent<VSAnimationScript>();
        // Four anchors 240 apart, centred on 0: i = 1 to 4 gives x = -360, -120, 120 and 360.
        for (int i = 1; i <= 4; i++) Child(character, "Anchor" + i).transform.localPosition = new Vector3(-360 + 240 * (i - 1), 0, 0);
        Child(character, "AnchorArcade");

        GameObject team = Child(root, "PanelTeam");
        Child(team, "SceneManager", typeof(PlayerManagerCharacterSelector), typeof(TeamSelectManager));
        Child(team, "SelectTms", typeof(tk2dTextMesh));
        for (int t = 0; t < 4; t++)
            for (int slot = 0; slot < 4; slot++) Child(team, "Anchor" + t + slot).transform.localPosition = new Vector3(-360 + 240 * t, 150 - 100 * slot, 0);

        GameObject level = Child(root, "PanelLevel");
        level.SetActive(false);
        LocalizedMesh(Child(level, "LevelNameTm"), "%1");
        // i runs from -2 to 2, so the names include the minus sign ("Anchor-2" to "Anchor2") and x
        // steps by 200 from -400 to 400, with Anchor0 in the centre.
        for (int i = -2; i <= 2; i++) Child(level, "Anchor" + i).transform.localPosition = Vector3.right * 200 * i;
        MenuCursor(level, "Cursor");
        Child(level, "LevelSelectManager", typeof(LevelSelectManager));

        // The list order is character, team, level.
        panels.m_panels = new System.Collections.Generic.List<GameObject> { character, team, level };
        root.SetActive(true);
    }

    /// <summary>
    /// A level scene: the fight scene with the countdown, banners and super animation clips, the
    /// timer's text, the demo overlay and the UI manager, run by the given PlayerManager.
    /// </summary>
    static void LevelScene(Type a_manager, Action<GameObject> a_extra = null)
    {
        // The callback looks up Countdown, tk2dGUICamera and the GUI children by name under the
        // object it is handed. Transform.FindChild returns null for a missing child, so the
        // .gameObject that follows would throw.
        PlayerManager manager = FightScene(a_manager, typeof(DialogManager), scene =>
        {
            Clipped(scene.transform.FindChild("Countdown").gameObject, Clip("Countdown", 2f, (2f, "stop")), false);
            GameObject gui = scene.transform.FindChild("tk2dGUICamera").gameObject;
            // This is the text mesh that TimerManager's Awake finds at "tk2dGUICamera/TimerView"
            // and writes the whole seconds left into.
            gui.transform.FindChild("TimerView").gameObject.AddComponent<tk2dTextMesh>();
            Clipped(gui.transform.FindChild("Powerdown").gameObject, Clip("PowerdownAnimation", 1.5f, (1.5f, "stop")), false).AddComponent<PowerdownAnimationScript>();
            GameObject super = gui.transform.FindChild("SuperAnimation").gameObject;
            // The ray generator gets the SuperRay prefab built in MatchPrefabs.
            Child(super, "Rays", typeof(SuperRayGenerator)).GetComponent<SuperRayGenerator>().superRayPrefab = ((GameObject)Resources.Load("SuperRay")).transform;
            Clipped(super, Clip("SuperAnimation", 1.5f, (1.5f, "stop")), false).AddComponent<SuperAnimationScript>();
            Child(gui, "DemoMode", typeof(tk2dSprite));
            Child(scene, "UIManager", typeof(UIManager));
            // a_extra runs last, after the standard children exist, so a level's additions can
            // find them.
            if (a_extra != null) a_extra(scene);
        });
        // The three banners built in MatchPrefabs are loaded here; a missing one throws at
        // .transform.
        manager.winnerPrefab = ((GameObject)Resources.Load("Winner")).transform;
        manager.drawGamePrefab = ((GameObject)Resources.Load("DrawGame")).transform;
        manager.timeoutPrefab = ((GameObject)Resources.Load("Timeout")).transform;
    }

    /// <summary>The ladder: the fighters' portraits, the opponents' frames and the chapter card, whose Start clip ends the presentation.</summary>
    static void ArcadeScene()
    {
        Fade("FadePixelScreen");
        new GameObject("Camera").AddComponent<FixedCameraShakingHandler>();
        new GameObject("CharacterImage0").AddComponent<tk2dSprite>();
        new GameObject("CharacterImage1").AddComponent<tk2dSprite>();
        GameObject chapter = new GameObject("Chapter");
        // The chapter card's controller holds a single 2-second "Start" clip, which calls
        // EndChapterPresentation at its end.
        chapter.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { Clip("Start", 2f, (2f, "EndChapterPresentation")) } };
        chapter.AddComponent<ChapterHandler>();
        LocalizedMesh(Child(chapter, "ChapterTitle"), "%1");
        Child(chapter, "LevelPictureSprite", typeof(tk2dSprite));
        for (int i = 0; i < 7; i++)
        {
            // Seven frames are laid 100 apart at a height of 200: i = 0 sits at x = -300 and i = 6
            // at x = 300.
            GameObject frame = new GameObject("EnemyFrame" + i);
            frame.transform.position = new Vector3(-300 + 100 * i, 200, 0);
            Child(frame, "Picture", typeof(tk2dSprite));
            Child(frame, "Cross", typeof(tk2dSprite));
        }
        GameObject manager = new GameObject("ArcadeManager");
        // ArcadeManager is added to an inactive object, so its Awake and OnEnable run only at the
        // activation two lines below, after m_Countdown has been given a fresh bare object.
        manager.SetActive(false);
        manager.AddComponent<ArcadeManager>().m_Countdown = new GameObject("Countdown");
        manager.SetActive(true);
    }

    static void ChapterTitleScene()
    {
        Fade("FadePixel");
        new GameObject("ChapterTm").AddComponent<tk2dTextMesh>();
        new GameObject("LevelNameSprite").AddComponent<tk2dSprite>();
        new GameObject("LevelPictureSprite").AddComponent<tk2dSprite>();
        // The manager is added last, so its Awake runs after the text and sprites it sits beside
        // already exist.
        new GameObject("ChapterTitleManager").AddComponent<ChapterTitleManager>();
    }

    static void ChapterResultsScene()
    {
        Fade("FadePixel");
        new GameObject("Anchor");
        new GameObject("ChapterResultsManager").AddComponent<ChapterResultsManager>();
    }

    /// <summary>The winners' portraits over their background and turning rays, the arcade texts, and the victory menus.</summary>
    static void VictoryScene()
    {
        Fade("FadePixelScreen");
        for (int i = 0; i < 3; i++) new GameObject("VictorySprite" + i).AddComponent<tk2dSprite>();
        new GameObject("MaintTitleBg").AddComponent<tk2dSprite>();
        // Two ray objects, each a sprite with StarRotation, which turns them about z by
        // speedRotation times the frame time. With the default of 20 that is 20 degrees a second,
        // a full turn every 18 seconds.
        for (int i = 0; i < 2; i++) new GameObject("StarRotation" + i).AddComponent<tk2dSprite>().gameObject.AddComponent<StarRotation>();
        new GameObject("VictoryTextMesh").AddComponent<tk2dTextMesh>();
        // Ready and its shadow are sprites that also carry a LocalizedImage.
        foreach (string name in new[] { "Ready", "ReadyShadow" }) new GameObject(name).AddComponent<tk2dSprite>().gameObject.AddComponent<LocalizedImage>();
        MenuManagerNode(null, true);
        // Because the scene manager is added last, Awake, which runs as it is added to this active
        // object, already finds every object built above.
        new GameObject("VictorySceneManager").AddComponent<VictorySceneManager>();
    }
}
