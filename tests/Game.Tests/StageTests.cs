using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class StageTests : TestHost
{
    /// <summary>
    /// A match on a_stage as the menus and the selection screens leave it (no time limit, crates on,
    /// human fighters of the given characters, a team each, player 1 on the menu keyboard so the main
    /// player), played in the LevelDM scene until it is in game. The fighters are then kinematic: they
    /// stand where the test puts them, as on the ground the rays would report.
    /// </summary>
    static PlayerControlScript[] Match(string a_stage, params int[] a_characters)
    {
        PermanentGameProperties properties = PermanentGameProperties.instance;
        foreach (var value in new[] { ("mode", "SHOOTOUT"), ("stage", a_stage), ("speed", "1"), ("nbWinningRounds", "3"), ("timeLimit", "-1"), ("timeout", "1") })
            properties.SetValue(value.Item1, value.Item2);
        properties.m_CurrentGameMask = 1 << ConstantDefs.FLAG_HASCRATES;
        SetPlayers(a_characters);

        // The boot services start first.
        EngineHost.RunFrames(1);
        EngineHost.LoadSceneNow("LevelDM");
        PlayerManager manager = Object.FindObjectOfType<PlayerManager>();
        Assert.True(EngineHost.RunUntil(() => manager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 10));
        PlayerControlScript[] fighters = a_characters.Select((c, i) => manager.getPlayer(i)).ToArray();
        foreach (PlayerControlScript fighter in fighters) fighter.m_Kinematic = true;
        return fighters;
    }

    static Collider2D Body(PlayerControlScript a_fighter) => a_fighter.transform.FindChild("Collider").GetComponent<Collider2D>();

    /// <summary>A crate the stage's crate generator put on one of its anchors.</summary>
    static ShootableCrateScript Crate() =>
        Object.FindObjectsOfType<CrateAnchor>().Select(a => a.m_crate).First(c => c != null && c.gameObject.activeInHierarchy);

    /// <summary>Where a fighter stands on the stage's ground (its top at y -270).</summary>
    const float Ground = -250;

    /// <summary>Stands a fighter at a place, at rest as the ground would leave it after a knock.</summary>
    static void Place(PlayerControlScript a_fighter, float a_x, float a_y)
    {
        a_fighter.transform.position = new Vector3(a_x, a_y, 0);
        a_fighter.ResetVelocity();
    }

    static string[] StagesShown()
    {
        Transform stage = GameObject.Find("Stage").transform;
        return Enumerable.Range(0, stage.childCount).Select(i => stage.GetChild(i).name.Replace("(Clone)", "")).ToArray();
    }

    [Fact]
    public void LevelPresenterShowsTheNextStageOnSpaceAndPansThroughAllInAutomaticMode()
    {
        Scenes.Boot();
        EngineHost.LoadSceneNow("LevelPresenter");
        EngineHost.RunFrames(2);
        Assert.Equal(new[] { "Stage_Bank" }, StagesShown());
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.RunFrames(2);
        Assert.Equal(new[] { "Stage_Tutorial" }, StagesShown());

        // Out of a match, stage scripts that wait for one (lab containers, boss lasers) log errors.
        EngineHost.ThrowExceptions = false;
        EngineHost.LoadSceneNow("LevelPresenter");
        LevelPresenterManager presenter = Object.FindObjectOfType<LevelPresenterManager>();
        presenter.m_Automatic = true;
        var shown = new List<string>();
        float panStart = 0;
        for (int frame = 0; frame < 60 * 57; frame++)
        {
            EngineHost.Frame();
            string stage = StagesShown().Last();
            if (shown.LastOrDefault() != stage) shown.Add(stage);
            if (frame == 60) panStart = GameObject.Find("Dummy").transform.position.x;
        }
        Assert.Equal(presenter.ALL_STAGES, shown);
        Assert.Equal(-200, panStart, 1);
        Assert.Equal(650, GameObject.Find("Dummy").transform.position.x, 1);
        // The camera frames the pair of points: the lead one and the one trailing 480 behind.
        Assert.InRange(Camera.main.transform.position.x, 400, 420);
    }

    [Fact]
    public void PlatformsCycleAndCarryAndSwitchesOpenDoorsAndLabRooms()
    {
        Scenes.Boot();

        // Depot: a fighter on the floor switch opens the door it names.
        PlayerControlScript maurice = Match("Stage_Tutorial", 0, 1)[0];
        Place(maurice, GameObject.Find("DoorSwitch").transform.position.x, Ground);
        EngineHost.RunFrames(2);
        Assert.True(GameObject.Find("TutorialDoor").GetComponent<DoorHandler>().opened);
        Assert.Equal(ConstantDefs.ANM_DOOR_OPENING, GameObject.Find("TutorialDoor").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

        // Air: the lift cycles through its path and back to its start, carrying the fighter on it.
        maurice = Match("Stage_Air", 0, 1)[0];
        Transform lift = GameObject.Find("Lift/Platform").transform;
        var stops = new List<Vector3> { new Vector3(-300, 0, 0), new Vector3(-200, 0, 0), new Vector3(-300, -200, 0) };
        for (int frame = 0; frame < 60 * 12 && stops.Count > 0; frame++)
        {
            EngineHost.Frame();
            if (lift.position == stops[0]) stops.RemoveAt(0);
        }
        Assert.Empty(stops);
        Place(maurice, lift.position.x, lift.position.y + 30);
        maurice.m_Kinematic = false;
        EngineHost.RunFrames(2);
        Vector3 from = lift.position;
        EngineHost.RunSeconds(1);
        Assert.True(Vector3.Distance(from, lift.position) > 50);
        // Standing on its floor: 8 above its centre, the body 20 above its feet.
        Assert.Equal(lift.position + Vector3.up * 28, maurice.transform.position);

        // Lab: the containers move from cell to cell; a shot at the door switch opens the door; the
        // light over the room's door opens the room while a fighter is there and closes it after; the
        // floor switch fires the laser, which kills.
        PlayerControlScript[] fighters = Match("Stage_Lab", 0, 1);
        maurice = fighters[0];
        MovingPlatform[] containers = Object.FindObjectsOfType<MovingPlatform>();
        int[] cells = containers.Select(c => c.m_CurrentIndex).ToArray();
        Assert.True(EngineHost.RunUntil(() => containers.Any(c => c.m_Moving), 10));
        Assert.True(EngineHost.RunUntil(() => containers.All(c => !c.m_Moving), 3));
        Assert.NotEqual(cells, containers.Select(c => c.m_CurrentIndex).ToArray());
        Assert.Equal(3, containers.Select(c => c.m_CurrentIndex).Distinct().Count());
        Assert.All(containers, c => Assert.True(Vector3.Distance(c.transform.FindChild("Platform").position, c.transform.FindChild("Path").GetChild(c.m_CurrentIndex).position) <= 2));

        // The closed door stops a fighter walking into it; the shot at its switch opens it, and he walks through.
        maurice.m_Kinematic = false;
        Place(maurice, -340, Ground);
        EngineHost.SetKey(KeyCode.LeftArrow, true);
        EngineHost.RunSeconds(1);
        Assert.InRange(maurice.transform.position.x, -390, -370);

        // A shot flying into the switch.
        GameObject shot = new GameObject("Shot");
        shot.AddComponent<Rigidbody2D>().isKinematic = true;
        shot.AddComponent<BoxCollider2D>().isTrigger = true;
        shot.AddComponent<ContactWeaponScript>();
        shot.transform.position = GameObject.Find("DoorSwitch").transform.position;
        EngineHost.RunFrames(2);
        Assert.True(GameObject.Find("Door").GetComponent<DoorHandler>().opened);
        Assert.True(EngineHost.RunUntil(() => maurice.transform.position.x < -420, 2));
        EngineHost.SetKey(KeyCode.LeftArrow, false);
        maurice.m_Kinematic = true;

        Light2D light = GameObject.Find("DoorLight").GetComponent<Light2D>();
        GameObject body = Body(maurice).gameObject;
        Collider room = GameObject.Find("Labroom").GetComponent<Collider>();
        tk2dSprite wall = GameObject.Find("Labroom/Wall").GetComponent<tk2dSprite>();
        Assert.False(room.isTrigger);
        Light2D.RaiseEvent(LightEventListenerType.OnEnter, light, body);
        EngineHost.RunSeconds(1.2f);
        Assert.True(room.isTrigger);
        Assert.Equal(0f, wall.color.a);
        Light2D.RaiseEvent(LightEventListenerType.OnExit, light, body);
        EngineHost.RunSeconds(1.2f);
        Assert.False(room.isTrigger);
        Assert.Equal(1f, wall.color.a);

        LaserbeamWeaponScript laser = Object.FindObjectOfType<LaserbeamWeaponScript>();
        Place(maurice, GameObject.Find("LaserSwitch").transform.position.x, Ground);
        EngineHost.RunFrames(2);
        Assert.True(laser.activated);
        Place(fighters[1], laser.transform.position.x, laser.transform.position.y);
        Assert.True(EngineHost.RunUntil(() => fighters[1].isDying(), 2));
    }

    [Fact]
    public void ZombiesRiseAtAnchorsOrWalkOutOfThePodToAFighterAndBiteAndLightningFlashes()
    {
        Scenes.Boot();

        // A zombie rises at an anchor, then walks; a pod's walks at once; one walks to a fighter and bites.
        PlayerControlScript[] fighters = Match("Stage_Cemetery", 0, 1);
        Place(fighters[0], -360, Ground);
        Place(fighters[1], 360, Ground);
        ZombieAnchor[] anchors = Object.FindObjectsOfType<ZombieAnchor>();
        Assert.True(EngineHost.RunUntil(() => anchors.Any(a => a.m_zombie != null), 2.5f));
        ZombieAnchor anchor = anchors.Single(a => a.m_zombie != null);
        ZombieMovementScript zombie = anchor.m_zombie;
        Assert.Equal(anchor.transform.FindChild("GenerationPoint").position.x, zombie.transform.position.x);
        Assert.True(zombie.rising);
        ZombieMovementScript podZombie = Object.FindObjectsOfType<ZombieMovementScript>().First(z => z != zombie);
        Assert.False(podZombie.rising);
        EngineHost.RunSeconds(1.5f);
        Assert.False(zombie.rising);
        Assert.Equal(Ground, podZombie.transform.position.y, 1);
        Assert.True(EngineHost.RunUntil(() => fighters.Any(f => f.lifeGaugeManager.gauge_current < 100), 20));
        PlayerControlScript bitten = fighters.First(f => f.lifeGaugeManager.gauge_current < 100);
        // The bite knocks the fighter back a little from the zombie.
        Assert.Contains(Object.FindObjectsOfType<ZombieMovementScript>(), z => Mathf.Abs(z.transform.position.x - bitten.transform.position.x) < 60 && Mathf.Abs(z.transform.position.y - Ground) < 1);
        Assert.True(zombie.GetComponent<ShootableZombieScript>().hit(fighters[0].GetComponentInChildren<ParticuleWeaponScript>(), fighters[0].transform.position, zombie.transform.position));
        Assert.False(zombie.gameObject.activeInHierarchy);
        Assert.True(anchor.IsReady());

        // Lightning: the screen flashes white and the ambient light goes dark, then both come back.
        tk2dSprite flash = GameObject.Find("LightningPixelFlash").GetComponent<tk2dSprite>();
        Color ambient = RenderSettings.ambientLight;
        Assert.True(EngineHost.RunUntil(() => flash.color.a == 1, 21));
        Assert.Equal(Color.black, RenderSettings.ambientLight);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0f, flash.color.a);
        Assert.Equal(ambient, RenderSettings.ambientLight);
    }

    [Fact]
    public void ZombotsBatsSpareItsOwnerAndStickToItsOpponentAndBite()
    {
        Scenes.Boot();
        PlayerControlScript[] fighters = Match("Stage", 0, 6);
        PlayerControlScript maurice = fighters[0], zombot = fighters[1];
        Place(maurice, 350, Ground);
        Place(zombot, 450, Ground);
        zombot.GetComponent<SuperZombieHandler>().startSuperPower();
        BatMovementScript[] bats = Object.FindObjectsOfType<BatMovementScript>();
        Assert.Equal(1 + 3, bats.Length);
        Assert.All(bats, b => Assert.Equal(zombot, b.m_Owner));
        bats[1].transform.position = zombot.transform.position;
        EngineHost.RunSeconds(0.5f);
        Assert.NotEqual(zombot.transform, bats[1].transform.parent);
        Assert.Equal(100f, zombot.lifeGaugeManager.gauge_current);

        BatMovementScript bat = bats[0];
        float life = maurice.lifeGaugeManager.gauge_current;
        Assert.True(EngineHost.RunUntil(() => bat.transform.parent == maurice.transform, 3));
        EngineHost.RunSeconds(0.6f);
        Assert.True(maurice.lifeGaugeManager.gauge_current < life);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == ConstantDefs.DEAD_BAT + "(Clone)");
        EngineHost.RunSeconds(1.5f);
        Assert.False(bat.gameObject.activeInHierarchy);
    }

    [Fact]
    public void BirdsFlyOffFromAFighterAndBackAndOneShotIsReplaced()
    {
        Scenes.Boot();
        PlayerControlScript[] fighters = Match("Stage", 0, 1);
        PlayerControlScript maurice = fighters[0];
        Place(maurice, -450, -150);
        Place(fighters[1], 450, -150);
        Assert.Equal(3, Object.FindObjectsOfType<ShootableBirdScript>().Length);
        Vector3 perch = GameObject.Find("Birds/Perch1").transform.position;
        ShootableBirdScript bird = Object.FindObjectsOfType<ShootableBirdScript>().Single(b => b.transform.position == perch);
        Place(maurice, perch.x - 40, perch.y);
        EngineHost.RunSeconds(1);
        Assert.True(bird.transform.position.x > perch.x + 50 && bird.transform.position.y > perch.y + 50);
        Assert.Equal(2, Object.FindObjectsOfType<ShootableBirdScript>().Count(b => b.transform.position.y == perch.y));
        Place(maurice, -450, -150);
        Assert.True(EngineHost.RunUntil(() => bird.transform.position == perch, 14));
        Assert.True(bird.hit(maurice.GetComponentInChildren<ParticuleWeaponScript>(), maurice.transform.position, perch));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == ConstantDefs.DEAD_BIRD + "(Clone)");
        Assert.True(EngineHost.RunUntil(() => !bird.gameObject.activeInHierarchy && Object.FindObjectsOfType<ShootableBirdScript>().Any(b => b.transform.position == perch), 6));
    }

    [Fact]
    public void ThrownGrenadeComesToRestNearWhereItLands()
    {
        Scenes.Boot();
        PlayerControlScript maurice = Match("Stage", 0, 1)[0];
        Place(maurice, 0, Ground);
        GameObject.Find("GameZoneManager").GetComponent<ItemGenerator>().generateItem("GrenadeCollectable", maurice.transform.position, 1);
        EngineHost.RunFrames(2);
        Press(KeyCode.D);
        Rigidbody2D grenade = Object.FindObjectsOfType<ExplosiveScript>().Single(e => e.name.StartsWith("Grenade")).GetComponent<Rigidbody2D>();
        Assert.True(grenade.velocity.x > 0);
        Assert.True(EngineHost.RunUntil(() => grenade.velocity.y == 0 && grenade.transform.position.y < Ground, 1));
        float landed = grenade.transform.position.x;
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(Vector2.zero, grenade.velocity);
        Assert.InRange(grenade.transform.position.x, landed, landed + 30);
    }

    [Fact]
    public void TrainRailwayTakesWhoWalksOffAndWhatFallsAndTheTunnelKillsOnTheRoof()
    {
        Scenes.Boot();
        // A third fighter keeps the round going.
        PlayerControlScript[] fighters = Match("Stage_Train", 0, 1, 2);
        PlayerControlScript maurice = fighters[0], cesar = fighters[1];
        Place(cesar, 0, -100);
        // The rails scroll under the train: each piece moves left at 400 a second, or has gone round to the right end.
        Transform[] rails = Object.FindObjectsOfType<ScrollableGroundPiece>().Select(p => p.transform).ToArray();
        float[] xs = rails.Select(r => r.position.x).ToArray();
        EngineHost.RunSeconds(1);
        float[] moves = rails.Select((r, i) => r.position.x - xs[i]).ToArray();
        Assert.All(moves, m => Assert.True(Mathf.Abs(m + 400) < 1 || m > -390));
        Assert.Contains(moves, m => m > -390);

        // A crate dropped at the round's start lies on the train's floor; one past the train's end falls onto the rails, which take it.
        CrateGenerator crates = Object.FindObjectOfType<CrateGenerator>();
        Assert.True(EngineHost.RunUntil(() => crates.GetRandomCrate() != null, 10));
        ShootableCrateScript crate = Crate();
        EngineHost.RunSeconds(2);
        Assert.True(crate.gameObject.activeInHierarchy);
        Assert.Equal(-255, crate.transform.position.y, 1);
        int crateCount = crates.cratesCount;
        crate.transform.position = new Vector3(-600, -300, 0);
        Assert.True(EngineHost.RunUntil(() => !crate.gameObject.activeInHierarchy, 2));
        Assert.Equal(crateCount - 1, crates.cratesCount);

        // A fighter who walks off the train's end falls onto the railway and dies there.
        maurice.m_Kinematic = false;
        Place(maurice, -400, Ground);
        EngineHost.SetKey(KeyCode.LeftArrow, true);
        Assert.True(EngineHost.RunUntil(() => maurice.isDying(), 3));
        EngineHost.SetKey(KeyCode.LeftArrow, false);
        Assert.True(maurice.transform.position.x < -480 && maurice.transform.position.y < Ground - 40);

        // A tunnel is announced, crosses the roof and kills the fighter there.
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("TunnelAlert(Clone)") != null, 20));
        Assert.Equal("CenterPoint", GameObject.Find("TunnelAlert(Clone)").transform.parent.name);
        Assert.True(crates.preventCrateGeneration);
        Transform tunnel = Object.FindObjectOfType<ScrollableTunnel>().transform;
        Assert.True(EngineHost.RunUntil(() => cesar.isDying(), 5));
        Assert.True(tunnel.position.x - cesar.transform.position.x < 200);
        Assert.True(EngineHost.RunUntil(() => tunnel == null, 5));
        Assert.Null(GameObject.Find("TunnelAlert(Clone)"));
        Assert.False(crates.preventCrateGeneration);
    }

    [Fact]
    public void BossLasersWarnThenSweepAndKillAFighterUnderThem()
    {
        Scenes.Boot();
        PlayerControlScript[] fighters = Match("Stage_Boss", 0, 1);
        Place(fighters[0], -450, Ground);
        Place(fighters[1], 450, Ground);
        BossLaser laser = Object.FindObjectOfType<BossLaser>();
        Light2D lamp = Object.FindObjectOfType<BossLaserLight>().GetComponentInChildren<Light2D>();
        Assert.True(EngineHost.RunUntil(() => lamp.enabled, 31));
        Assert.NotNull(GameObject.Find("TunnelAlert(Clone)"));
        Assert.False(laser.GetComponent<Collider2D>().enabled);
        EngineHost.RunSeconds(2.9f);
        Assert.Null(GameObject.Find("TunnelAlert(Clone)"));
        Assert.True(laser.GetComponent<Collider2D>().enabled);
        Assert.Equal(Color.black, laser.GetComponent<tk2dTiledSprite>().color);
        float x = laser.transform.position.x;
        EngineHost.RunSeconds(1);
        Assert.NotEqual(x, laser.transform.position.x);
        Place(fighters[1], laser.transform.position.x, Ground);
        Assert.True(EngineHost.RunUntil(() => fighters[1].isDying(), 2));
        Assert.False(fighters[0].isDying());
        Assert.True(EngineHost.RunUntil(() => !laser.GetComponent<Collider2D>().enabled, 8));
        Assert.False(lamp.enabled);
    }

    [Fact]
    public void AirWarnsOnlyNearTheFallWhichKillsAndBrokenFloorsAndCratesDrop()
    {
        Scenes.Boot();
        PlayerControlScript[] fighters = Match("Stage_Air", 0, 1);
        PlayerControlScript maurice = fighters[0];

        // Shots break the lift's floor, which drops; a shot crate breaks and drops an item.
        ParticuleWeaponScript gun = fighters[1].GetComponentInChildren<ParticuleWeaponScript>();
        ShootableBreakablePlatform floor = Object.FindObjectOfType<ShootableBreakablePlatform>();
        while (floor.GetComponent<Collider2D>().enabled) Assert.True(floor.hit(gun, gun.transform.position, floor.transform.position));
        EngineHost.RunFrames(3);
        Assert.Null(floor.transform.parent);
        Assert.False(floor.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(floor.GetComponent<Rigidbody2D>().velocity.y > 0);
        EngineHost.RunSeconds(1.6f);
        Assert.True(floor == null);
        ShootableCrateScript crate = Crate();
        int items = Object.FindObjectsOfType<CollectableItemScript>().Length;
        Assert.True(crate.hit(gun, gun.transform.position, crate.transform.position));
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == ConstantDefs.BROKEN_CRATE + "(Clone)");
        Assert.Equal(items + 1, Object.FindObjectsOfType<CollectableItemScript>().Length);
        EngineHost.RunSeconds(0.6f);
        Assert.False(crate.gameObject.activeInHierarchy);

        // Standing on the ground shows no arrow; walking off its end shows it on the way down, into the fall.
        maurice.m_Kinematic = false;
        Place(maurice, 400, Ground);
        Place(fighters[1], 0, Ground);
        EngineHost.RunSeconds(0.5f);
        Assert.False(maurice.m_InDanger);
        EngineHost.SetKey(KeyCode.RightArrow, true);
        Assert.True(EngineHost.RunUntil(() => maurice.m_InDanger, 3));
        EngineHost.SetKey(KeyCode.RightArrow, false);
        Assert.True(maurice.transform.position.x > 480 && maurice.transform.position.y < -380);
        Assert.False(maurice.isDying());
        Assert.True(EngineHost.RunUntil(() => maurice.isDying(), 1));
        Assert.False(fighters[1].m_InDanger);
    }

    [Fact]
    public void FallBoundSendsPooledBodiesBackToThePoolAndDestroysOthers()
    {
        Scenes.Boot();
        Match("Stage_Air", 0, 1);
        Vector3 bound = GameObject.Find("FallBound").transform.position;
        GameObject zombie = PoolManager.instance.InstantiatePooled("Zombie", bound, Quaternion.identity);
        GameObject loose = new GameObject("Loose");
        loose.AddComponent<Rigidbody2D>();
        loose.AddComponent<BoxCollider2D>();
        loose.transform.position = bound + Vector3.up * 100;
        EngineHost.RunSeconds(1);
        Assert.True(zombie != null && !zombie.activeInHierarchy);
        Assert.True(loose == null);
    }

    [Fact]
    public void CameraFollowsTheFightersWithinItsLimitsZoomsShakesShowsItsHudAndFades()
    {
        Scenes.Boot();
        PlayerControlScript[] fighters = Match("Stage", 0, 1);
        Transform cam = Camera.main.transform;
        tk2dCamera zoom = cam.GetComponent<tk2dCamera>();
        CameraScrollingScript scroller = Object.FindObjectOfType<CameraScrollingScript>();
        scroller.m_Debug = true;
        Place(fighters[0], -100, 0);
        Place(fighters[1], 100, 0);
        EngineHost.RunSeconds(2);
        Assert.InRange(cam.position.x, -10, 10);
        Assert.Equal(1f, zoom.ZoomFactor, 2);

        // Apart, they are followed to their midpoint with the zoom of the farther segment; the HUD
        // marks the followed point, yellow while the camera catches up.
        Place(fighters[1], 500, 0);
        EngineHost.Frame();
        SpriteRenderer target = GameObject.Find("tk2dGUICamera/CameraHUD(Clone)/Target").GetComponent<SpriteRenderer>();
        Assert.Equal(Color.yellow, target.color);
        Assert.InRange(target.transform.localPosition.x, 350, 410);
        EngineHost.RunSeconds(2);
        Assert.InRange(cam.position.x, 190, 210);
        Assert.Equal(0.75f, zoom.ZoomFactor, 2);
        Assert.Equal(Color.green, target.color);

        // Low down, the camera stays at the segment's minY (to within its 100 px restart margin).
        Place(fighters[0], -100, -400);
        Place(fighters[1], 500, -400);
        EngineHost.RunSeconds(2);
        Assert.InRange(cam.position.y, -150, -50);

        Vector3 rest = cam.position;
        GameObject.Find("ScrollingManager").GetComponent<ScrollingCameraShakingHandler>().shake(0.3f, 1.0f / 25.0f);
        EngineHost.Frame();
        Assert.NotEqual(rest, cam.position);
        EngineHost.RunSeconds(0.5f);
        rest = cam.position;
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(rest, cam.position);

        // The match's closing fade: from the clear the round opened to, to black, then the call back.
        SpriteCameraFade fade = GameObject.Find("tk2dGUICamera/FadePixelBlack").GetComponent<SpriteCameraFade>();
        Assert.Equal(0f, fade.GetComponent<tk2dSprite>().color.a);
        bool done = false;
        fade.StartFade(Color.black, 0.5f, () => done = true);
        EngineHost.RunSeconds(0.25f);
        Assert.InRange(fade.GetComponent<tk2dSprite>().color.a, 0.3f, 0.7f);
        Assert.False(done);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(Color.black, fade.GetComponent<tk2dSprite>().color);
        Assert.True(done);
    }
}
