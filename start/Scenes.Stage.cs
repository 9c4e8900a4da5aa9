// The host's part for the stages: the stage prefabs Levels/<stage> with their hazards and props, the
// prefabs those hazards instantiate, and the level presenter tool scene. Plain prefab objects with the
// components and children the code looks up; no game logic lives here.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The stages of PermanentGameProperties and LevelPresenterManager.</summary>
    public static readonly string[] Stages = { "Stage", "Stage_Air", "Stage_Cemetery", "Stage_Lab", "Stage_Train", "Stage_Tutorial", "Stage_Bank", "Stage_Boss" };

    /// <summary>Registers every stage prefab and the prefabs its hazards instantiate.</summary>
    public static void StagePrefabs()
    {
        HazardPrefabs();
        foreach (string stage in Stages)
        {
            GameObject root = EngineHost.CreatePrefab("Levels/" + stage);
            StageCommon(root, stage == "Stage_Tutorial");
            switch (stage)
            {
                case "Stage": Rooftops(root); break;
                case "Stage_Air": Air(root); break;
                case "Stage_Cemetery": Cemetery(root); break;
                case "Stage_Lab": Lab(root); break;
                case "Stage_Train": Train(root); break;
                case "Stage_Tutorial": Tutorial(root); break;
                case "Stage_Bank": Bank(root); break;
                case "Stage_Boss": Boss(root); break;
            }
        }
    }

    /// <summary>The stage preview tool: a LevelPresenterManager over a scrolling camera and an empty Stage.</summary>
    static void LevelPresenter()
    {
        new GameObject("PoolManager").AddComponent<PoolManager>();
        new GameObject("Stage");
        new GameObject("SceneManager").AddComponent<PlayerManagerTest>();
        new GameObject("LevelPresenterManager").AddComponent<LevelPresenterManager>().m_Automatic = tools.Contains("auto");
        // The zone every stage is laid out in: its position is the lower-left corner, its scale the size.
        GameObject zone = new GameObject("GameZoneManager");
        zone.transform.position = new Vector3(-480, -270, 0);
        zone.transform.localScale = new Vector3(960, 540, 1);
        zone.AddComponent<GameZoneManager>();
        zone.AddComponent<CrateGenerator>();
        GameObject gui = new GameObject("tk2dGUICamera");
        gui.AddComponent<Camera>();
        gui.AddComponent<tk2dCamera>();
        new GameObject("CenterPoint").transform.SetParent(gui.transform, false);
        Fade("LightningPixelFlash");
        Fade("FadePixelFlash");
        ScrollingCamera();
    }

    /// <summary>The main camera and the "ScrollingManager" that follows and zooms it.</summary>
    public static CameraScrollingScript ScrollingCamera()
    {
        GameObject cam = new GameObject("MainCamera") { tag = "MainCamera" };
        cam.AddComponent<Camera>().orthographicSize = 270;
        cam.AddComponent<tk2dCamera>();
        cam.transform.position = new Vector3(0, 0, -10);

        GameObject manager = new GameObject("ScrollingManager");
        CameraScrollingScript scroller = manager.AddComponent<CameraScrollingScript>();
        scroller.mainCamera = cam.GetComponent<Camera>();
        scroller.dampTime = 0.15f;
        CameraZoomingHandler zoomer = manager.AddComponent<CameraZoomingHandler>();
        zoomer.zoomDuration = 0.5f;
        zoomer.zoomSegments = new[]
        {
            new CameraZoomingHandler.ZoomSegment { minRange = -1, maxRange = 200, zoomMultiplyer = 1f, minY = -10000 },
            new CameraZoomingHandler.ZoomSegment { minRange = 200, maxRange = 100000, zoomMultiplyer = 0.75f, minY = -100 },
        };
        zoomer.followingCameras = new tk2dCamera[0];
        zoomer.followingZoomFactor = new float[0];
        // No layer cameras to move (no art); the view's left limit is the game zone's edge.
        manager.AddComponent<ParallaxScrolling>().followingCameras = new ParallaxScrolling.ParallaxCamera[0];
        manager.AddComponent<ScrollingLimitHandler>().minX = -480;
        return scroller;
    }

    // ---- what every stage holds ----

    static void StageCommon(GameObject a_root, bool a_tutorial)
    {
        string[] zones = a_tutorial
            ? new[] { "SpawningZoneLeft 1", "SpawningZoneRight 1", "SpawningZoneLeft 2", "SpawningZoneRight 2" }
            : new[] { "SpawningZone1", "SpawningZone2", "SpawningZone3", "SpawningZone4" };
        float[] xs = { -300, 300, -150, 150 };
        float[] ys = { -200, -200, 0, 0 };
        for (int i = 0; i < zones.Length; i++)
        {
            GameObject spawn = StageChild(a_root, zones[i], xs[i], ys[i]);
            GameObject handler = StageChild(spawn, "Zone");
            handler.AddComponent<BoxCollider2D>().size = new Vector2(60, 20);
            handler.AddComponent<SpawningZoneHandler>().faceLeft = xs[i] > 0;
            VictoryView(StageChild(spawn, "VictoryView", 0, 40));
        }

        // The ground the fighters stand on, along the bottom of the game zone (960 x 540 from -480, -270)
        // and as far beyond its sides as the stage's bounds reach.
        GameObject ground = StageChild(a_root, "Ground", 0, -290);
        ground.layer = LayerMask.NameToLayer("Middleground");
        // The level's geometry: mines stick to it, fire balls burst on it, drops keep out of it.
        ground.tag = ConstantDefs.TAG_TILEMAP;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(2400, 40);

        // The tutorial's stage has its own crate (LocalCrateGenerator) and no anchors for random ones.
        for (int i = 0; i < 3 && !a_tutorial; i++)
        {
            StageChild(a_root, "CrateAnchor" + i, -200 + 200 * i, -100).AddComponent<CrateAnchor>();
        }
        // Where keep the loot drops the loot at each round's start.
        StageChild(a_root, "LootSpawn", 0, 100).AddComponent<LootSpawn>();
    }

    static void VictoryView(GameObject a_view)
    {
        GameObject victory = StageChild(a_view, "Victory");
        StageChild(victory, "VictorySlots").AddComponent<tk2dSprite>();
        StageChild(victory, "VictoryMarks").AddComponent<tk2dSprite>();
        for (int i = 1; i <= 4; i++)
        {
            StageChild(a_view, "VictoryAnchor" + i, 0, 8 * i);
        }
        a_view.AddComponent<InGameVictoryView>();
    }

    // ---- the stages ----

    static void Rooftops(GameObject a_root)
    {
        GameObject birds = StageChild(a_root, "Birds");
        for (int i = 0; i < 3; i++)
        {
            StageChild(birds, "Perch" + i, -250 + 250 * i, 150);
        }
        birds.AddComponent<BirdsManager>();
    }

    static void Air(GameObject a_root)
    {
        // The ground ends at the game zone's sides; the fall below it is bounded, the danger just above the bound.
        a_root.transform.FindChild("Ground").GetComponent<BoxCollider2D>().size = new Vector2(960, 40);
        GameObject bound = StageChild(a_root, "FallBound", 0, -500);
        StageTrigger(bound, 2400, 60);
        bound.AddComponent<AutoDestroyingBound>();

        GameObject danger = StageChild(a_root, "DangerZone", 0, -440);
        StageTrigger(danger, 2400, 60);
        danger.AddComponent<DangerZoneScript>();

        GameObject clouds = StageChild(a_root, "Clouds", -480, 0);
        clouds.transform.localScale = new Vector3(960, 270, 1);
        CloudManagerScript manager = clouds.AddComponent<CloudManagerScript>();
        manager.density = 2;
        // Leftward drift (positive), in the area's widths a second: a cloud past its left edge comes round from the right.
        manager.minSpeed = 0.02f;
        manager.maxSpeed = 0.05f;
        manager.cloudPrefab = EngineHost.CreatePrefab("Cloud").transform;
        manager.cloudPrefab.gameObject.AddComponent<tk2dSprite>().Collection = StageCollection(manager.cloudPrefab.gameObject, "cloud_0", "cloud_1");
        manager.cloudPrefab.gameObject.AddComponent<CloudMovementScript>();

        // A lift cycling along its path.
        MovingPlatform lift = StagePlatform(a_root, "Lift");
        lift.transform.localPosition = new Vector3(-300, -200, 0);
        lift.m_MovementType = PlatformMovementType.Cycle;
        lift.m_StartOnAwake = true;
        lift.m_Speed = 100;
        StageChild(lift.transform.FindChild("Path").gameObject, "Top", 0, 200);
        StageChild(lift.transform.FindChild("Path").gameObject, "Side", 100, 200);
        // Shots break the lift's floor, which then drops.
        GameObject floor = lift.transform.FindChild("Platform").gameObject;
        floor.AddComponent<Rigidbody2D>().isKinematic = true;
        StageChild(floor, "Particles").AddComponent<ParticleSystem>();
        floor.AddComponent<ShootableBreakablePlatform>().hitPoints = 30;
    }

    static void Cemetery(GameObject a_root)
    {
        GameObject zombies = StageChild(a_root, "Zombies");
        zombies.AddComponent<ZombieManagerScript>();
        for (int i = 0; i < 3; i++)
        {
            GameObject anchor = StageChild(zombies, "ZombieAnchor" + i, -300 + 300 * i, -200);
            StageChild(anchor, "GenerationPoint", 0, -10);
            anchor.AddComponent<ZombieAnchor>();
        }
        // A pod raising a zombie from its generation point every few seconds.
        GameObject pod = StageChild(a_root, "ZombiePod", 0, -200);
        StageChild(pod, "GenerationPoint", 0, -10);
        pod.AddComponent<ZombiePodHandler>();
        StageChild(a_root, "Lightning").AddComponent<LightningScript>();
        StageChild(a_root, "Rain").AddComponent<AmbientSoundPlayer>().m_Sound = ConstantDefs.SOUND_RAIN;
    }

    static void Lab(GameObject a_root)
    {
        // A lab room: the light over its door opens it for a fighter; the door's frame events move the wall.
        GameObject room = StageChild(a_root, "Labroom", 200, -150);
        room.AddComponent<BoxCollider>();
        GameObject door = StageChild(room, "LabDoor", -60, 0);
        door.AddComponent<tk2dSprite>();
        StageAnimator(door, StageClip(ConstantDefs.ANM_DOOR_OPENING, 4, ConstantDefs.EVENT_DOOR_OPENED), StageClip(ConstantDefs.ANM_DOOR_CLOSING, 4, ConstantDefs.EVENT_DOOR_CLOSED));
        door.AddComponent<LabdoorAnimationScript>();
        StageChild(room, "Wall").AddComponent<tk2dSprite>();
        GameObject sensor = StageChild(room, "DoorLight", -60, 60);
        Light2D light = sensor.AddComponent<Light2D>();
        light.LightBeamSize = 40;
        light.LightBeamRange = 80;
        sensor.AddComponent<LaserDoorSineScript>();
        sensor.AddComponent<LaserBeamFlicker>().size = true;
        room.AddComponent<LabroomHandler>();

        GameObject lamp = StageChild(a_root, "BlinkingLight", -200, 200);
        StageChild(lamp, "LampOn").AddComponent<tk2dSprite>();
        StageChild(lamp, "LampOff").AddComponent<tk2dSprite>();
        StageChild(lamp, "Cone").AddComponent<Light2D>().LightRadius = 120;
        lamp.AddComponent<BlinkingLightScript>();

        // A shot at the switch opens the door beside it.
        GameObject labDoor = StageChild(a_root, "Door", -400, -200);
        labDoor.layer = LayerMask.NameToLayer("Middleground");
        labDoor.AddComponent<tk2dSprite>();
        labDoor.AddComponent<tk2dSpriteAnimator>();
        labDoor.AddComponent<BoxCollider2D>().size = new Vector2(20, 80);
        GameObject doorSwitch = StageChild(a_root, "DoorSwitch", -340, -150);
        doorSwitch.AddComponent<BoxCollider2D>().size = new Vector2(16, 16);
        doorSwitch.AddComponent<ShootableDoorSwitchScript>().door = labDoor.AddComponent<DoorHandler>();

        // A floor switch that fires the lasers.
        GameObject floorSwitch = StageChild(a_root, "LaserSwitch", 0, -240);
        floorSwitch.AddComponent<tk2dSpriteAnimator>();
        StageTrigger(floorSwitch, 40, 10);
        floorSwitch.AddComponent<SwitchHandler>();
        GameObject laser = StageChild(a_root, "Laser", 0, 0);
        laser.AddComponent<tk2dSpriteAnimator>();
        StageTrigger(laser, 8, 400);
        laser.AddComponent<LaserbeamWeaponScript>().damage = 100;

        // Containers on a 3x3 grid, moved from cell to cell by the ContainersManager.
        GameObject containers = StageChild(a_root, "Containers");
        containers.AddComponent<ContainersManager>();
        int[] cells = { 0, 4, 8 };
        for (int i = 0; i < cells.Length; i++)
        {
            MovingPlatform container = StagePlatform(containers, "Container" + i);
            container.m_AddDefaultPosition = false;
            container.m_CurrentIndex = cells[i];
            container.m_Speed = 100;
            GameObject path = container.transform.FindChild("Path").gameObject;
            for (int cell = 0; cell < 9; cell++)
            {
                StageChild(path, "Cell" + cell, -100 + 100 * (cell % 3), 100 - 100 * (cell / 3));
            }
            container.transform.FindChild("Platform").localPosition = path.transform.GetChild(cells[i]).localPosition;
        }

    }

    static void Train(GameObject a_root)
    {
        // The rails scroll below the train's floor, over the railway; tunnels and scenery pass by.
        GameObject rails = StageChild(a_root, "Rails", 480, -340);
        InfiniteGroundHandler ground = rails.AddComponent<InfiniteGroundHandler>();
        ground.prefabName = "TrainGround";
        ground.numSprites = 6;
        ground.spriteWidth = 200;
        ground.scrolling_speed = 400;

        // The train the fighters stand on is the game zone's width; past its ends they fall onto the railway.
        a_root.transform.FindChild("Ground").GetComponent<BoxCollider2D>().size = new Vector2(960, 40);
        GameObject railway = StageChild(a_root, "Railway", 0, -400);
        StageTrigger(railway, 2400, 40);
        railway.AddComponent<TrainGroundDestroyingBound>();

        GameObject tunnels = StageChild(a_root, "Tunnels", 1200, 0);
        ScrollingElementGenerator tunnel = tunnels.AddComponent<ScrollingElementGenerator>();
        tunnel.prefabs = new[] { "Tunnel" };
        tunnel.speed = 600;
        tunnel.limitX = -1200;
        tunnel.minSeconds = 10;
        tunnel.maxSeconds = 20;

        GameObject scenery = StageChild(a_root, "Scenery", 1200, 100);
        SpriteScrollingElementGenerator poles = scenery.AddComponent<SpriteScrollingElementGenerator>();
        poles.prefabs = new[] { "Scenery" };
        poles.sprites = new[] { "pole", "tree" };
        poles.speed = 300;
        poles.limitX = -1200;
        poles.minSeconds = 1;
        poles.maxSeconds = 3;
        poles.preload = true;

        StageChild(a_root, "TrainNoise").AddComponent<AmbientSoundPlayer>().m_Sound = ConstantDefs.SOUND_TRAIN;
    }

    static void Tutorial(GameObject a_root)
    {
        // The door between the depot and the opponent's side: from the ground up, higher than a jetpack flies, a wall to the fighters (Middleground).
        GameObject door = StageChild(a_root, "TutorialDoor", -190, 730);
        door.layer = LayerMask.NameToLayer("Middleground");
        door.AddComponent<tk2dSprite>();
        door.AddComponent<tk2dSpriteAnimator>();
        door.AddComponent<BoxCollider2D>().size = new Vector2(20, 2000);
        door.AddComponent<DoorHandler>();
        GameObject floorSwitch = StageChild(a_root, "DoorSwitch", 0, -240);
        floorSwitch.AddComponent<tk2dSpriteAnimator>();
        StageTrigger(floorSwitch, 40, 10);
        floorSwitch.AddComponent<SwitchHandlerTutorial>().m_door = "TutorialDoor";
        // The depot's crate of dynamite, back 6 s after it is broken.
        StageChild(a_root, "LocalCrateGenerator", -100, -200).AddComponent<LocalCrateGenerator>().itemToGenerate = "DynamiteCollectable";
        // The goals the learner is sent to, whose contact moves the tutorial on: aside, up in the air, past the door.
        foreach (var (step, x, y) in new[] { (1, 420f, -200f), (2, 300f, 100f), (5, -230f, -200f) })
        {
            GameObject goal = StageChild(a_root, "EventThrower" + step, x, y);
            StageTrigger(goal, 60, 60);
            StageChild(goal, "Sprite").AddComponent<tk2dSprite>();
            EventThrower thrower = goal.AddComponent<EventThrower>();
            thrower.numEvent = step;
            thrower.onEnter = true;
        }
    }

    static void Bank(GameObject a_root)
    {
        GameObject safe = StageChild(a_root, "Safe", -100, -200);
        safe.AddComponent<tk2dSprite>().color = Color.black;
        safe.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
        StageChild(safe, "Particles").AddComponent<ParticleSystem>();
        StageBits(safe);
        // The safe's bits spin from when it breaks.
        for (int i = 0; i < 2; i++)
        {
            GameObject bit = safe.transform.FindChild("BrokenBits/Bit" + i).gameObject;
            StageAnimator(bit, StageClip("Spin", 4));
            bit.AddComponent<LaunchAnimOnActivate>();
        }
        safe.AddComponent<ShootableBreakableScript>().spriteNameHalfBroken = "safe_broken";

        GameObject counter = StageChild(a_root, "Counter", 100, -200);
        counter.AddComponent<BoxCollider2D>().size = new Vector2(120, 40);
        GameObject sprites = StageChild(counter, "Sprites");
        StageChild(sprites, "Left", -30, 0).AddComponent<tk2dSprite>();
        StageChild(sprites, "Right", 30, 0).AddComponent<tk2dSprite>();
        StageBits(counter);
        counter.AddComponent<ShootableBreakableMultiSpritesScript>().spriteNameHalfBroken = new[] { "counter_left_broken", "counter_right_broken" };

        GameObject papers = StageChild(a_root, "Papers", 100, -170);
        papers.AddComponent<BoxCollider2D>().size = new Vector2(40, 10);
        StageChild(papers, "Particles").AddComponent<ParticleSystem>();
        papers.AddComponent<ShootablePaperScript>();
    }

    static void Boss(GameObject a_root)
    {
        StageChild(a_root, "BossLasers").AddComponent<BossLaserManager>();
        for (int i = 0; i < 2; i++)
        {
            GameObject laser = StageChild(a_root, "BossLaser" + i, -300 + 600 * i, 250);
            laser.AddComponent<tk2dTiledSprite>().dimensions = new Vector2(16, 0);
            // Along the beam, from the emitter down to the ground.
            StageTrigger(laser, 16, 520);
            laser.GetComponent<BoxCollider2D>().offset = new Vector2(0, -260);
            StageChild(laser, "LaserParticles");
            laser.AddComponent<ContactWeaponScript>().damage = 100;
            BossLaser boss = laser.AddComponent<BossLaser>();
            boss.m_Direction = Vector3.down;
            boss.m_Target = new Vector2(i == 0 ? 300 : -300, 0);

            GameObject lights = StageChild(a_root, "BossLaserLight" + i, -300 + 600 * i, 270);
            StageChild(lights, "Light").AddComponent<Light2D>();
            lights.AddComponent<BossLaserLight>();
        }
    }

    // ---- what the hazards instantiate ----

    static void HazardPrefabs()
    {
        // A zombie: pooled by the manager and the zombie super, instantiated by pods.
        GameObject zombie = EngineHost.CreatePrefab("Zombie");
        ZombieMovementScript walker = zombie.AddComponent<ZombieMovementScript>();
        walker._sprite = zombie.AddComponent<tk2dSprite>();
        walker._animatedSprite = StageAnimator(zombie, StageClip("Rising", 10));
        walker._acceleration = 60;
        walker._maxSpeed = 40;
        // It walks on the level's ground; the manager makes its zombies rise, a pod's walk at once.
        walker.m_StrongCollisionLayers = new[] { new SingleUnityLayer { m_LayerIndex = LayerMask.NameToLayer("Middleground") } };
        walker.rising = false;
        StageChild(zombie, "Collider").AddComponent<BoxCollider2D>().size = new Vector2(20, 40);
        StageChild(zombie, "CPUAim", 0, 20);
        zombie.AddComponent<Rigidbody2D>().isKinematic = true;
        zombie.AddComponent<ShootableZombieScript>();
        GameObject bite = StageChild(zombie, "Contact");
        StageTrigger(bite, 24, 40);
        ZombieContactScript contact = bite.AddComponent<ZombieContactScript>();
        contact.damage = 20;
        contact.shotDuration = 0.2f;
        contact.impactForce = new Vector3(10, 10, 0);

        GameObject burst = EngineHost.CreatePrefab(ConstantDefs.EXPLOSION_ZOMBIE);
        burst.AddComponent<tk2dSprite>();
        burst.AddComponent<tk2dSpriteAnimator>();
        burst.AddComponent<SelfDestructAnimationScript>();

        // A bat of the zombie super: its bite clip raises the BITE event, then ends.
        GameObject bat = EngineHost.CreatePrefab(ConstantDefs.BAT);
        bat.AddComponent<tk2dSprite>().color = Color.black;
        StageAnimator(bat, StageClip(ConstantDefs.ANM_BAT_BITE, 3, ConstantDefs.BITE));
        bat.AddComponent<BoxCollider2D>().size = new Vector2(16, 12);
        StageChild(bat, "Particles").AddComponent<ParticleSystem>();
        GameObject batContact = StageChild(bat, "Contact");
        StageTrigger(batContact, 12, 12);
        BatContactScript batWeapon = batContact.AddComponent<BatContactScript>();
        batWeapon.damage = 10;
        batWeapon.shotDuration = 0.2f;
        bat.AddComponent<ShootableBatScript>();
        bat.AddComponent<BatMovementScript>();

        GameObject bird = EngineHost.CreatePrefab("Bird");
        bird.tag = ConstantDefs.TAG_BIRD;
        bird.AddComponent<tk2dSprite>().color = Color.black;
        bird.AddComponent<tk2dSpriteAnimator>();
        bird.AddComponent<BoxCollider2D>().size = new Vector2(12, 8);
        StageChild(bird, "Particles").AddComponent<ParticleSystem>();
        bird.AddComponent<ShootableBirdScript>();

        GameObject crate = EngineHost.CreatePrefab("Crate");
        crate.tag = ConstantDefs.TAG_CRATE;
        crate.AddComponent<tk2dSprite>();
        crate.AddComponent<BoxCollider2D>().size = new Vector2(30, 30);
        crate.AddComponent<Rigidbody2D>();
        StageChild(crate, "ParticlePoint");
        StageChild(crate, "SpawnPoint", 0, 10);
        StageChild(crate, "CPUAim");
        crate.AddComponent<ShootableCrateScript>().destructible = true;

        GameObject alert = EngineHost.CreatePrefab("TunnelAlert");
        alert.AddComponent<tk2dSprite>();
        StageChild(alert, "Siren").AddComponent<AmbientSoundPlayer>().m_Sound = ConstantDefs.SOUND_ALERT;

        GameObject hud = EngineHost.CreatePrefab("CameraHUD");
        StageChild(hud, "BigCircle").AddComponent<SpriteRenderer>();
        StageChild(hud, "SmallCircle").AddComponent<SpriteRenderer>();
        StageChild(hud, "Target").AddComponent<SpriteRenderer>();
        hud.AddComponent<CameraHUD>();

        GameObject piece = EngineHost.CreatePrefab("TrainGround");
        piece.AddComponent<tk2dSprite>();
        piece.AddComponent<BoxCollider2D>().size = new Vector2(200, 20);
        piece.AddComponent<ScrollableGroundPiece>();

        GameObject tunnel = EngineHost.CreatePrefab("Tunnel");
        tunnel.AddComponent<tk2dSprite>();
        GameObject roof = StageChild(tunnel, "Bound", 0, -150);
        StageTrigger(roof, 300, 120);
        roof.AddComponent<TunnelDestroyingBound>();
        tunnel.AddComponent<ScrollableTunnel>();

        GameObject scenery = EngineHost.CreatePrefab("Scenery");
        scenery.AddComponent<tk2dSprite>();
        scenery.AddComponent<ScrollableElement>();
    }

    // ---- helpers ----

    static GameObject StageChild(GameObject a_parent, string a_name, float a_x = 0, float a_y = 0)
    {
        GameObject go = EngineHost.CreateChild(a_parent, a_name);
        go.transform.localPosition = new Vector3(a_x, a_y, 0);
        return go;
    }

    static void StageTrigger(GameObject a_go, float a_width, float a_height)
    {
        BoxCollider2D box = a_go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(a_width, a_height);
        box.isTrigger = true;
    }

    /// <summary>Pieces thrown out when a breakable breaks.</summary>
    static void StageBits(GameObject a_breakable)
    {
        GameObject bits = StageChild(a_breakable, "BrokenBits");
        for (int i = 0; i < 2; i++)
        {
            GameObject bit = StageChild(bits, "Bit" + i, -10 + 20 * i, 0);
            bit.AddComponent<tk2dSprite>();
            bit.AddComponent<Rigidbody2D>();
        }
    }

    static MovingPlatform StagePlatform(GameObject a_parent, string a_name)
    {
        GameObject go = StageChild(a_parent, a_name);
        GameObject platform = StageChild(go, "Platform");
        // Level geometry, that the fighters stand on.
        platform.layer = LayerMask.NameToLayer("Middleground");
        platform.AddComponent<tk2dSprite>();
        platform.AddComponent<BoxCollider2D>().size = new Vector2(80, 16);
        platform.AddComponent<MovablePlatform>();
        StageChild(go, "Path");
        return go.AddComponent<MovingPlatform>();
    }

    /// <summary>A clip played once at 10 fps, its last frame raising a_event when there is one.</summary>
    static tk2dSpriteAnimationClip StageClip(string a_name, int a_frames, int? a_event = null)
    {
        var clip = new tk2dSpriteAnimationClip { name = a_name, fps = 10, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
        clip.frames = new tk2dSpriteAnimationFrame[a_frames];
        for (int i = 0; i < a_frames; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
        clip.frames[a_frames - 1].triggerEvent = a_event.HasValue;
        clip.frames[a_frames - 1].eventInt = a_event ?? 0;
        return clip;
    }

    static tk2dSpriteAnimator StageAnimator(GameObject a_go, params tk2dSpriteAnimationClip[] a_clips)
    {
        tk2dSpriteAnimation library = a_go.AddComponent<tk2dSpriteAnimation>();
        library.clips = a_clips;
        tk2dSpriteAnimator animator = a_go.AddComponent<tk2dSpriteAnimator>();
        animator.Library = library;
        return animator;
    }

    static tk2dSpriteCollectionData StageCollection(GameObject a_go, params string[] a_names)
    {
        tk2dSpriteCollectionData data = a_go.AddComponent<tk2dSpriteCollectionData>();
        data.spriteDefinitions = new tk2dSpriteDefinition[a_names.Length];
        for (int i = 0; i < a_names.Length; i++) data.spriteDefinitions[i] = new tk2dSpriteDefinition { name = a_names[i] };
        return data;
    }
}
