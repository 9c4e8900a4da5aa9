// The host's part for the story, the tutorial and the loading screen: the Story scene (StoryManager and
// the objects it finds), the Loading scene (LoadingManager's texts and tip), the tutorial level (a fight
// scene run by PlayerManagerTutorial), the objects of a fight scene with its dialog box, and the StoryImage
// prefab. Plain objects with the components the code gets from them; no game logic lives here.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The photo StoryManager.DisplayImage tosses: a frame with its picture.</summary>
    static void StoryPrefabs()
    {
        GameObject photo = Prefab("StoryImage", typeof(tk2dSprite));
        Child(photo, "Image", typeof(tk2dSprite));
    }

    /// <summary>StoryManager comes last: its Awake finds the others, its inspector panels are set before.</summary>
    static void StoryScene()
    {
        Fade("FadePixelScreen");
        GameObject gui = new GameObject("tk2dGUICamera");
        gui.AddComponent<Camera>();
        gui.AddComponent<tk2dCamera>();
        Child(gui, "FadePixelPause", typeof(tk2dSprite), typeof(SpriteCameraFade));
        new GameObject("NextTm").AddComponent<tk2dSprite>();
        new GameObject("MainImage").AddComponent<tk2dSprite>();
        new GameObject("CharacterImage").AddComponent<tk2dSprite>();

        // The card's Start clip ends by calling EndChapterPresentation.
        GameObject chapter = new GameObject("Chapter");
        var card = new AnimationClip { name = "Start", length = 3f };
        card.AddEvent(new AnimationEvent { time = 3f, functionName = "EndChapterPresentation" });
        chapter.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { card } };
        chapter.AddComponent<ChapterHandler>();
        LocalizedMesh(Child(chapter, "ChapterTm"), "#CHAPTER_NUM#");
        LocalizedMesh(Child(chapter, "ChapterTitle"), "%1");
        Child(chapter, "LevelPictureSprite", typeof(tk2dSprite));

        foreach (string text in new[] { "MainText", "ImageText" }) Typewriter(new GameObject(text));
        float[] xs = { -300, 300, 0 };
        string[] anchors = { "ImageAnchorLeft", "ImageAnchorRight", "ImageAnchorCenter" };
        for (int i = 0; i < anchors.Length; i++) new GameObject(anchors[i]).transform.position = new Vector3(xs[i], 60, 0);

        GameObject start = new GameObject("StartPanel");
        Child(start, "LogoImage", typeof(tk2dSprite));
        LocalizedMesh(Child(start, "GameText"), "#STORY_TITLE#");
        GameObject end = new GameObject("EndPanel");
        LocalizedMesh(Child(end, "EndText"), "#STORY_END#");
        GameObject countdown = new GameObject("Countdown");
        countdown.AddComponent<tk2dSprite>();

        MenuManagerNode(null, true);
        GameObject manager = new GameObject("StoryManager");
        manager.SetActive(false);
        StoryManager story = manager.AddComponent<StoryManager>();
        story.m_startPanel = start;
        story.m_endPanel = end;
        story.m_Countdown = countdown;
        manager.SetActive(true);
    }

    static void LoadingScene()
    {
        Fade("FadePixelScreen");
        LocalizedMesh(new GameObject("LoadingTm"), "#LOADING#");
        LocalizedMesh(new GameObject("NextTm"), "#LOADING_NEXT#");
        LocalizedMesh(new GameObject("HideTm"), "#LOADING_HIDE#");
        GameObject tip = new GameObject("Tip");
        LocalizedMesh(Child(tip, "Text"), "%1");
        Child(tip, "Capture", typeof(tk2dSprite));
        new GameObject("LoadingManager").AddComponent<LoadingManager>();
    }

    /// <summary>The tutorial level: a level scene run by PlayerManagerTutorial, with the step's title and text.</summary>
    static void TutorialLevel()
    {
        LevelScene(typeof(PlayerManagerTutorial), scene =>
        {
            GameObject gui = scene.transform.FindChild("tk2dGUICamera").gameObject;
            LocalizedMesh(Child(gui, "TutorialTitleTm"), "%1");
            LocalizedMesh(Child(gui, "TutorialTm"), "%1");
        });
    }

    /// <summary>
    /// The objects a fight scene holds, as the editor's scene would: the pool, the "SceneManager" (the given
    /// PlayerManager, its SpeedManager, TimerManager and GameCinematicManager, the HUD presenter), the
    /// GUI camera and its overlays, the pause menus, the stage anchor, the presenter anchors, the game
    /// zone with the item and crate generators, the scrolling camera, the UI manager, and the dialog
    /// box of the given dialog manager. They sit under one root that is activated last, so every Awake
    /// finds the others, as in a loaded scene; a_extra adds a level's own objects under that root first.
    /// </summary>
    public static PlayerManager FightScene(Type a_manager, Type a_dialogs, Action<GameObject> a_extra = null)
    {
        new GameObject("PoolManager").AddComponent<PoolManager>();
        ScrollingCamera().gameObject.AddComponent<ScrollingCameraShakingHandler>();
        Fade("FadePixelFlash");
        Fade("LightningPixelFlash");

        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        Child(scene, "Countdown", typeof(ReadyAnimationScript));
        Child(scene, "Stage");
        Child(scene, "Cameras");
        GameObject gui = Child(scene, "tk2dGUICamera", typeof(Camera), typeof(tk2dCamera));
        Child(gui, "TimerView");
        Child(gui, "CenterPoint");
        foreach (string fade in new[] { "FadePixelBlack", "FadePixelPause" }) Child(gui, fade, typeof(tk2dSprite), typeof(SpriteCameraFade));
        GameObject powerdown = Child(gui, "Powerdown");
        foreach (string word in new[] { "Word1", "Word2" }) Child(powerdown, word, typeof(tk2dSprite), typeof(LocalizedImage));
        GameObject super = Child(gui, "SuperAnimation");
        Child(super, "SuperAnim", typeof(tk2dSprite));
        Child(super, "Background", typeof(tk2dSprite));
        VictoryView(Child(gui, "WinnerVictoryView"));
        LocalizedMesh(Child(gui, "Tip"), "%1");
        LocalizedMesh(Child(gui, "TipLoadingTm"), "#LOADING#");

        GameObject presenters = Child(scene, "Presenters");
        for (int i = 1; i <= GameConstants.MAX_PLAYERS; i++) Child(presenters, "PresenterAnchor" + i).transform.localPosition = new Vector3(-360 + 240 * (i - 1), -240, 0);
        GameObject zone = Child(scene, "GameZoneManager", typeof(GameZoneManager), typeof(ItemGenerator), typeof(CrateGenerator));
        zone.transform.position = new Vector3(-480, -270, 0);
        zone.transform.localScale = new Vector3(960, 540, 1);

        Child(scene, "UIManager", typeof(UIManager));
        DialogBox(scene, a_dialogs);
        MenuManagerNode(scene, true);
        if (a_extra != null) a_extra(scene);

        GameObject manager = Child(scene, "SceneManager", typeof(SpeedManager), typeof(TimerManager), typeof(GameCinematicManager));
        PlayerManager players = (PlayerManager)manager.AddComponent(a_manager);
        Transform presenter = CharacterPresenter();
        players.characterPresenterPrefab = new[] { presenter, presenter, presenter, presenter };
        scene.SetActive(true);
        return players;
    }

    /// <summary>The dialog box DialogManager finds: text, name, choice cursor, four options, four faces a side.</summary>
    static void DialogBox(GameObject a_scene, Type a_dialogs)
    {
        Child(a_scene, "NextTm", typeof(tk2dSprite));
        GameObject box = Child(a_scene, "DialogObject");
        Typewriter(Child(box, "DialogText"));
        LocalizedMesh(Child(box, "Name"), "%1");
        Child(box, "Cursor", typeof(tk2dSlicedSprite), typeof(MenuCursorHandler));
        GameObject options = Child(box, "Options");
        for (int i = 0; i < 4; i++) Typewriter(Child(options, "Option" + i)).transform.localPosition = Vector3.down * 20 * i;
        GameObject faces = Child(box, "Faces");
        for (int i = 0; i < 4; i++)
        {
            Child(faces, "FaceLeft" + i, typeof(tk2dSprite)).transform.localPosition = new Vector3(-300 + 60 * i, 0, 0);
            Child(faces, "FaceRight" + i, typeof(tk2dSprite)).transform.localPosition = new Vector3(300 - 60 * i, 0, 0);
        }
        Child(a_scene, "DialogManager").AddComponent(a_dialogs);
    }


    static TypewriterText Typewriter(GameObject a_go)
    {
        a_go.AddComponent<tk2dTextMesh>();
        return a_go.AddComponent<TypewriterText>();
    }
}
