using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class CpuTests : TestHost
{
    PlayerManager manager;

    public CpuTests() => Scenes.Boot();

    /// <summary>
    /// A fight in the start's LevelDM scene, as FighterTests plays it: a human Maurice in slot 0 on
    /// team 0, and computer fighters of the given levels in the next slots, all on team 1, played
    /// until it is in game; then they stand 300 apart on the stage's ground (its top at -270, so a
    /// body 40 high stands at -250), the human at 0.
    /// </summary>
    PlayerControlScript[] Match(string a_mode, params CPULevel[] a_levels) => Match(a_mode, a_levels.Select(l => 1).ToArray(), a_levels);

    /// <summary>The same with each computer fighter on the team given.</summary>
    PlayerControlScript[] Match(string a_mode, int[] a_teams, params CPULevel[] a_levels)
    {
        PermanentGameProperties properties = PermanentGameProperties.instance;
        foreach (var value in new[] { ("mode", a_mode), ("lootDelay", "20"), ("stage", "Stage"), ("speed", "1"), ("nbWinningRounds", "3"), ("timeLimit", "-1") })
            properties.SetValue(value.Item1, value.Item2, false);
        int count = a_levels.Length + 1;
        SetPlayers(Enumerable.Range(0, count).ToArray(), a_levels.Length, new[] { 0 }.Concat(a_teams).ToArray());
        for (int i = 1; i < count; i++) properties.cpuLevels[i] = a_levels[i - 1];
        // No shield, crates or supers: what the computer does comes from its level alone.
        properties.m_CurrentGameMask = 0;

        EngineHost.RunFrames(1);
        EngineHost.LoadSceneNow("LevelDM");
        manager = Object.FindObjectOfType<PlayerManager>();
        Assert.True(EngineHost.RunUntil(() => manager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 10));
        PlayerControlScript[] fighters = Enumerable.Range(0, count).Select(i => manager.getPlayer(i)).ToArray();
        for (int i = 0; i < fighters.Length; i++)
        {
            fighters[i].SetPosition(new Vector3(i * 300, -250, 0));
            fighters[i].ResetVelocity();
        }
        return fighters;
    }

    static PlayerCPUControlScript[] Cpus(PlayerControlScript[] a_fighters) => a_fighters.Skip(1).Cast<PlayerCPUControlScript>().ToArray();

    /// <summary>Runs a_seconds and returns, in order, the simulated keys each frame shows going down.</summary>
    static List<CPUAction> Presses(PlayerCPUControlScript a_cpu, float a_seconds)
    {
        var presses = new List<CPUAction>();
        float end = Time.time + a_seconds;
        while (Time.time < end)
        {
            EngineHost.RunFrames(1);
            presses.AddRange(a_cpu.m_keys.Where(k => k.Value.WasPressed).Select(k => k.Key));
        }
        return presses;
    }

    [Fact]
    public void ComputerFightersOfEachLevelChaseTheHumanAlongAPathAndFireAtWhatTheirDetectionsReportByTheirLevel()
    {
        EngineHost.SetRandomSeed(2);
        PlayerControlScript[] fighters = Match("SHOOTOUT", CPULevel.EASY, CPULevel.MEDIUM, CPULevel.HARD);
        PlayerControlScript human = fighters[0];
        PlayerCPUControlScript[] cpus = Cpus(fighters);
        // The human hangs still 100 above the ground: kinematic, out of the rays and gravity.
        human.m_Kinematic = true;
        human.transform.position = new Vector3(0, -150, 0);
        var paths = cpus.ToDictionary(c => c, c => new List<Pathfinding.Path>());
        var pressed = cpus.ToDictionary(c => c, c => new HashSet<CPUAction>());
        foreach (PlayerCPUControlScript cpu in cpus)
        {
            PlayerCPUControlScript c = cpu;
            c.GetComponent<Seeker>().pathCallback += p => paths[c].Add(p);
        }

        // Each goes for the human (the only opponent), asks for a path to his aim point, and runs
        // left and jumps toward it.
        Transform aim = human.transform.FindChild("Sprite/Jetpack/CPUAim");
        Vector3 aimed = aim.position;
        for (int i = 0; i < 90; i++)
        {
            EngineHost.RunFrames(1);
            foreach (PlayerCPUControlScript cpu in cpus) pressed[cpu].UnionWith(cpu.m_keys.Where(k => k.Value.IsPressed).Select(k => k.Key));
        }
        for (int i = 0; i < cpus.Length; i++)
        {
            PlayerCPUControlScript cpu = cpus[i];
            Assert.Same(aim, cpu.m_target);
            Assert.Same(human.transform, cpu.m_targetLookingAt);
            Assert.Equal(new[] { new Vector3(300 * (i + 1), -250, 0), aimed }, paths[cpu][0].vectorPath);
            Assert.Contains(CPUAction.Left, pressed[cpu]);
            Assert.Contains(CPUAction.Action1, pressed[cpu]);
            Assert.DoesNotContain(CPUAction.Right, pressed[cpu]);
            Assert.True(cpu.transform.position.x < 300 * (i + 1) && cpu.transform.position.y > -250);
        }

        // On the ground, the human stands in each one's shooting and shield zones and fires now and
        // then: each fires back, pressing Shoot on a free frame as often as its level's table says;
        // the harder ones raise their shield against his shots.
        human.m_Kinematic = false;
        human.SetPosition(new Vector3(-100, -250, 0));
        // His shots reach no one, so that theirs are not held up by blows.
        human.GetComponentInChildren<ShotgunFiringScript>().m_range = 0;
        for (int i = 0; i < cpus.Length; i++) cpus[i].SetPosition(new Vector3(-50 + 20 * i, -250, 0));
        EngineHost.RunFrames(2);
        int[] freeFrames = new int[3], shootPresses = new int[3], shots = new int[3], shields = new int[3];
        for (int i = 0; i < cpus.Length; i++)
        {
            int k = i;
            cpus[i].onShoot += a_shooter => shots[k]++;
        }
        for (int frame = 0; frame < 240; frame++)
        {
            if (frame % 36 == 0) EngineHost.PressKey(KeyCode.A);
            // Free: Shoot up, the fighter reactive and someone in its shooting zone, as its roll asks.
            bool[] free = cpus.Select(c => !c.m_keys[CPUAction.Action3].IsPressed && c.GetComponent<ShootablePlayerScript>().isReactive()
                && c.GetComponentInChildren<ShootCPUDetection>().m_targets.Count > 0).ToArray();
            EngineHost.RunFrames(1);
            for (int i = 0; i < cpus.Length; i++)
            {
                if (free[i]) freeFrames[i]++;
                if (free[i] && cpus[i].m_keys[CPUAction.Action3].WasPressed) shootPresses[i]++;
                if (cpus[i].m_keys[CPUAction.Action2].WasPressed) shields[i]++;
            }
        }
        float[] rates = Enumerable.Range(0, 3).Select(i => (float)shootPresses[i] / freeFrames[i]).ToArray();
        for (int i = 0; i < cpus.Length; i++)
        {
            Assert.True(shots[i] > 0);
            float expected = (100 - PlayerCPUControlScript.SHOOT_PROBABILITY[i]) / 100f;
            Assert.InRange(rates[i], expected - 0.25f, expected + 0.25f);
        }
        Assert.True(rates[0] < rates[1] && rates[1] < rates[2]);
        Assert.True(shields[2] > 0);
    }

    /// <summary>Seeds the engine so that its next draw (Random.value, or the fraction of a Random.Range) falls in [a_lo, a_hi).</summary>
    static void SeedDraw(float a_lo, float a_hi)
    {
        int seed = 0;
        float draw;
        do
        {
            EngineHost.SetRandomSeed(++seed);
            draw = Random.value;
        } while (draw < a_lo || draw >= a_hi);
        EngineHost.SetRandomSeed(seed);
    }

    /// <summary>The levels among a_cpus that press a_key within 0.7 s (35 frames at 50 a second) of each one's report, made on the same draw; then all keys are let go.</summary>
    static string[] Reacting(PlayerCPUControlScript[] a_cpus, float a_lo, float a_hi, System.Action<PlayerCPUControlScript> a_report, CPUAction a_key)
    {
        var reacting = new HashSet<string>();
        foreach (PlayerCPUControlScript cpu in a_cpus)
        {
            SeedDraw(a_lo, a_hi);
            a_report(cpu);
        }
        for (int i = 0; i < 35; i++)
        {
            EngineHost.RunFrames(1);
            reacting.UnionWith(a_cpus.Where(c => c.m_keys[a_key].WasPressed).Select(c => c.m_level.ToString()));
        }
        a_cpus.ToList().ForEach(c => c.ReleaseAllKeys());
        EngineHost.RunFrames(2);
        return reacting.OrderBy(l => l).ToArray();
    }

    [Fact]
    public void OneDrawShieldsOrCountersOnlyTheLevelsItBeats()
    {
        PlayerCPUControlScript[] cpus = Cpus(Match("SHOOTOUT", CPULevel.EASY, CPULevel.MEDIUM, CPULevel.HARD));
        // Out of game the fighters stand idle and do not shoot: only the reactions press keys.
        manager.setCurrentState(ConstantDefs._MATCH_MAKING_STATES.COUNTDOWN);
        EngineHost.RunFrames(1);
        GameObject blast = new GameObject("Blast");
        blast.AddComponent<BoxCollider2D>();
        blast.AddComponent<ExplosiveWeaponScript>();

        // A blast going off in the shield zone (200 wide around the fighter), which it enters on the
        // next frame's fixed step (one a frame from here on, so that no other draw comes first): the
        // shield goes up when the draw reaches the level's BUBBLE_PROBABILITY (95, 70, 50).
        EngineHost.FrameTime = Time.fixedDeltaTime;
        System.Action<PlayerCPUControlScript> explode = c =>
        {
            blast.transform.position = c.transform.position + new Vector3(50, 50, 0);
            EngineHost.RunFrames(1);
        };
        Assert.Equal(new[] { "EASY", "HARD", "MEDIUM" }, Reacting(cpus, 0.96f, 1f, explode, CPUAction.Action2));
        Assert.Equal(new[] { "HARD", "MEDIUM" }, Reacting(cpus, 0.75f, 0.94f, explode, CPUAction.Action2));
        Assert.Equal(new[] { "HARD" }, Reacting(cpus, 0.55f, 0.69f, explode, CPUAction.Action2));
        Assert.Empty(Reacting(cpus, 0f, 0.45f, explode, CPUAction.Action2));

        // A hit with half a super gauge: the counter starts (left bumper at once, shield after a
        // lag) when a draw between 100 - life and 100 reaches COUNTER_PROBABILITY (99.2, 97, 93.5),
        // so the same draw counters more at low life; under half a gauge, never.
        foreach (PlayerCPUControlScript cpu in cpus) cpu.superGaugeManager.gauge_current = 50;
        System.Action<PlayerCPUControlScript> hit = c => c.GetComponent<ShootablePlayerScript>().onDamageHit(10, 1f);
        Assert.Equal(new[] { "HARD" }, Reacting(cpus, 0.94f, 0.965f, hit, CPUAction.LeftBumper));
        Assert.Empty(Reacting(cpus, 0.5f, 0.6f, hit, CPUAction.LeftBumper));
        foreach (PlayerCPUControlScript cpu in cpus) cpu.lifeGaugeManager.gauge_current = 10;
        Assert.Equal(new[] { "HARD" }, Reacting(cpus, 0.5f, 0.6f, hit, CPUAction.LeftBumper));
        Assert.Equal(new[] { "HARD", "MEDIUM" }, Reacting(cpus, 0.8f, 0.9f, hit, CPUAction.LeftBumper));
        foreach (PlayerCPUControlScript cpu in cpus) cpu.superGaugeManager.gauge_current = 40;
        Assert.Empty(Reacting(cpus, 0.995f, 1f, hit, CPUAction.LeftBumper));
    }

    /// <summary>Runs a_frames frames and spells what a_key shows after each: P went down, R went up, H held, - up.</summary>
    static string Trace(PlayerCPUControlScript a_cpu, CPUAction a_key, int a_frames)
    {
        string trace = "";
        for (int i = 0; i < a_frames; i++)
        {
            EngineHost.RunFrames(1);
            CPUKey key = a_cpu.m_keys[a_key];
            trace += key.WasPressed ? "P" : key.WasReleased ? "R" : key.IsPressed ? "H" : "-";
        }
        return trace;
    }

    [Fact]
    public void SimulatedKeysGoDownAndUpEachForOneFrameAndHoldForTheirTime()
    {
        PlayerCPUControlScript cpu = Cpus(Match("SHOOTOUT", CPULevel.HARD))[0];
        manager.setCurrentState(ConstantDefs._MATCH_MAKING_STATES.COUNTDOWN);
        EngineHost.RunFrames(1);

        // A timed press goes down at the end of its frame and is held its time; pressing it again
        // while held adds nothing.
        cpu.PressKey(CPUAction.Action3, 0.09f);
        string trace = Trace(cpu, CPUAction.Action3, 2);
        cpu.PressKey(CPUAction.Action3, 0.09f);
        Assert.Equal("PHHHHHHHR-", trace + Trace(cpu, CPUAction.Action3, 8));
        // Without a time it is held until let go; a delayed press waits out its delay.
        cpu.PressKey(CPUAction.Action1);
        trace = Trace(cpu, CPUAction.Action1, 30);
        cpu.ReleaseKey(CPUAction.Action1);
        Assert.Equal("P" + new string('H', 29) + "R-", trace + Trace(cpu, CPUAction.Action1, 2));
        cpu.PressKeyDelayed(0.25f, CPUAction.Action4, 0f);
        Assert.Equal(new string('-', 14) + "PHR-", Trace(cpu, CPUAction.Action4, 18));

        // Opposite directions let each other go; all keys can be let go at once.
        cpu.PressRight();
        cpu.PressDown();
        EngineHost.RunFrames(1);
        cpu.PressLeft();
        cpu.PressUp();
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { 1f, 0f, 1f, 0f }, new[] { cpu.leftKeyAmount(), cpu.rightKeyAmount(), cpu.upKeyAmount(), cpu.downKeyAmount() });
        cpu.ReleaseAllKeys();
        EngineHost.RunFrames(1);
        Assert.DoesNotContain(cpu.m_keys.Values, k => k.IsPressed);
    }

    [Fact]
    public void TheGoalIsAHeartAtLowLifeElseAnOpponentAFarPointWhenNearlyDeadNeverADeadOneAndTheLootHolderInKeepTheLoot()
    {
        EngineHost.SetRandomSeed(1);
        PlayerControlScript[] fighters = Match("SHOOTOUT", CPULevel.HARD);
        PlayerControlScript human = fighters[0];
        PlayerCPUControlScript cpu = Cpus(fighters)[0];
        Transform aim = human.transform.FindChild("Sprite/Jetpack/CPUAim");

        // Under a quarter of its life it heads for a heart lying in the level; once the heart is
        // gone, for the human.
        cpu.lifeGaugeManager.spendGauge(80);
        GameObject heart = PoolManager.instance.InstantiatePooled("HeartCollectable", new Vector3(600, 0, 0), Quaternion.identity);
        Assert.True(EngineHost.RunUntil(() => cpu.m_target != null, 1.5f));
        Assert.Same(heart.transform, cpu.m_target);
        PoolManager.instance.DestroyPooled(heart);
        Assert.True(EngineHost.RunUntil(() => cpu.m_target == aim, 1.5f));

        // Under a tenth it mostly runs away, to a point of the zone 200 or more from the
        // opponents.
        cpu.lifeGaugeManager.spendGauge(cpu.lifeGaugeManager.gauge_current - 5);
        cpu.m_target = null; // as on reaching its goal, again when it goes for the human
        Assert.True(EngineHost.RunUntil(() => { if (cpu.m_target == aim) cpu.m_target = null; return cpu.m_target != null; }, 3f));
        Assert.True(Vector3.Distance(cpu.m_target.position, human.transform.position) >= 200);
        Assert.True(Object.FindObjectOfType<GameZoneManager>().isWithinLimit(cpu.m_target.position));

        // With three teams the round goes on after a death: a dead opponent is dropped at once
        // for a living one.
        EngineHost.SetRandomSeed(1);
        fighters = Match("SHOOTOUT", new[] { 1, 2 }, CPULevel.HARD, CPULevel.EASY);
        cpu = Cpus(fighters)[0];
        Assert.True(EngineHost.RunUntil(() => cpu.m_target != null, 1.5f));
        Transform chased = cpu.m_target;
        manager.killPlayer(chased.GetComponentInParent<PlayerControlScript>().getPlayerNumber(), false, cpu);
        EngineHost.RunFrames(2);
        Assert.NotSame(chased, cpu.m_target);
        Assert.True(EngineHost.RunUntil(() => cpu.m_target != null, 1.5f));
        Assert.False(cpu.m_target.GetComponentInParent<PlayerControlScript>().isDead());

        // Keep the loot: the holder is the goal; holding it, a point away from the opponents.
        EngineHost.SetRandomSeed(1);
        fighters = Match("KEEP_THE_LOOT", CPULevel.HARD);
        human = fighters[0];
        cpu = Cpus(fighters)[0];
        human.GetComponent<LootHolderScript>().startCarryingLoot();
        Assert.True(EngineHost.RunUntil(() => cpu.m_target != null, 1.5f));
        Assert.Same(human.transform, cpu.m_target);
        human.GetComponent<LootHolderScript>().stopCarryingLoot();
        cpu.GetComponent<LootHolderScript>().startCarryingLoot();
        cpu.m_target = null;
        Assert.True(EngineHost.RunUntil(() => cpu.m_target != null, 1.5f));
        Assert.True(Vector3.Distance(cpu.m_target.position, human.transform.position) >= 200);
    }

    /// <summary>
    /// Lets the presses the last goal left pending play out, then stands a_cpu still at a_position
    /// with its keys let go, and has it aim at the human, now at a_humanPosition, on a fresh path.
    /// </summary>
    static void Aim(PlayerCPUControlScript a_cpu, PlayerControlScript a_human, Vector3 a_position, Vector3 a_humanPosition)
    {
        EngineHost.RunSeconds(0.5f);
        a_cpu.transform.position = a_position;
        a_cpu.ResetVelocity();
        a_human.transform.position = a_humanPosition;
        a_cpu.ReleaseAllKeys();
        a_cpu.TargetPlayer();
    }

    [Fact]
    public void WaypointsTurnIntoRunsJumpsDoubleJumpsDropsAndEscapes()
    {
        EngineHost.SetRandomSeed(1);
        PlayerControlScript[] fighters = Match("SHOOTOUT", CPULevel.HARD);
        PlayerControlScript human = fighters[0];
        PlayerCPUControlScript cpu = Cpus(fighters)[0];
        // Its detections are off: only the way to its goal presses keys. The human is only a point to
        // aim at, kept where it is put (kinematic).
        cpu.GetComponentInChildren<ShootCPUDetection>().gameObject.SetActive(false);
        human.m_Kinematic = true;
        Vector3 ground = new Vector3(0, -250, 0);
        EngineHost.RunUntil(() => cpu.m_target != null, 1.5f);

        // Far above: two jump taps; on the next try, the double jump is still cooling down.
        Aim(cpu, human, ground, new Vector3(0, 150, 0));
        Assert.Equal(2, Presses(cpu, 0.4f).Count(a => a == CPUAction.Action1));
        Aim(cpu, human, ground, new Vector3(0, 150, 0));
        Assert.Empty(Presses(cpu, 0.5f));

        // Close behind and level: it only turns round to face.
        cpu.setPlayerDirection(-1);
        Aim(cpu, human, ground, new Vector3(10, -250, 0));
        Assert.Equal(new[] { CPUAction.Right }, Presses(cpu, 0.2f));
        Assert.Equal(1, cpu.getPlayerDirection());

        // Below, standing on a one-way ledge (its top 150 above the ground): down, then jump, drops it
        // through the ledge, and it is still falling.
        GameObject ledge = new GameObject("Ledge") { layer = LayerMask.NameToLayer("Middleground") };
        ledge.transform.position = new Vector3(0, -125, 0);
        BoxCollider2D ledgeCollider = ledge.AddComponent<BoxCollider2D>();
        ledgeCollider.size = new Vector2(100, 10);
        cpu.m_oneWayCollisionLayerMask = 1 << ledge.layer;
        Aim(cpu, human, new Vector3(0, -100, 0), ground);
        List<CPUAction> presses = Presses(cpu, 0.5f);
        Assert.Equal(CPUAction.Down, presses[0]);
        Assert.Contains(CPUAction.Action1, presses);
        Assert.Contains(ledgeCollider, cpu.m_CollisionByPassedObjects);
        cpu.m_oneWayCollisionLayerMask = 0;

        // In danger, running to a level goal: it taps jump to get away.
        Aim(cpu, human, ground, new Vector3(300, -250, 0));
        cpu.ShowArrow();
        presses = Presses(cpu, 0.5f);
        Assert.Equal(new[] { CPUAction.Right, CPUAction.Action1 }, presses.Distinct().OrderBy(a => a));
        Assert.True(presses.Count(a => a == CPUAction.Action1) >= 2);
    }

    [Fact]
    public void DetectionsKeepOnlyEnemiesAndCratesUntilTheyLeaveAndABumpedEnemyIsHit()
    {
        EngineHost.SetRandomSeed(1);
        PlayerControlScript[] fighters = Match("SHOOTOUT", CPULevel.HARD, CPULevel.EASY);
        PlayerControlScript human = fighters[0];
        PlayerCPUControlScript cpu = Cpus(fighters)[0], mate = Cpus(fighters)[1];
        EngineHost.RunFrames(1);
        ShootCPUDetection shooting = cpu.GetComponentInChildren<ShootCPUDetection>();
        BubbleCPUDetection shielding = cpu.GetComponentInChildren<BubbleCPUDetection>();

        // In its zones, itself, its teammate and a plain wall are left out; the human and a crate are
        // kept (the shield zone keeps only the human, whose shots it then watches).
        human.SetPosition(new Vector3(220, -250, 0));
        cpu.SetPosition(new Vector3(300, -250, 0));
        mate.SetPosition(new Vector3(600, -250, 0));
        GameObject crate = (GameObject)Object.Instantiate(Resources.Load("Crate"), new Vector3(400, -255, 0), Quaternion.identity);
        // Shot open, it leaves a heart.
        crate.GetComponent<ShootableCrateScript>().itemToGenerate = "HeartCollectable";
        GameObject wall = new GameObject("Wall");
        wall.transform.position = new Vector3(300, -250, 0);
        wall.AddComponent<BoxCollider2D>();
        EngineHost.RunFrames(2);
        Assert.Equal(new ShootableScript[] { human.GetComponent<ShootablePlayerScript>(), crate.GetComponent<ShootableCrateScript>() }, shooting.m_targets);
        Assert.Equal(new[] { human }, shielding.m_targets);

        // With something in sight it throws the item it holds.
        Object.FindObjectOfType<ItemGenerator>().generateItem("DynamiteCollectable", cpu.transform.position, 2);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<ExplosiveScript>().Any(e => e.owner == cpu), 2f));

        // The human leaves (up and away, where it hangs kinematic), the crate breaks: nothing is kept,
        // and nothing is shot at.
        human.m_Kinematic = true;
        human.SetPosition(new Vector3(-400, 200, 0));
        crate.SetActive(false);
        EngineHost.RunSeconds(0.5f);
        Assert.Empty(shooting.m_targets);
        Assert.Empty(shielding.m_targets);
        Assert.DoesNotContain(CPUAction.Action3, Presses(cpu, 1f));

        // Out of game, not shooting: bumped sideways by a teammate, nothing; by the human, a blow 0.15 s
        // later.
        manager.setCurrentState(ConstantDefs._MATCH_MAKING_STATES.COUNTDOWN);
        cpu.ReleaseAllKeys();
        foreach (PlayerControlScript fighter in fighters) fighter.ResetVelocity();
        cpu.SetPosition(new Vector3(300, -250, 0));
        mate.SetPosition(new Vector3(280, -250, 0));
        Assert.DoesNotContain(CPUAction.Action3, Presses(cpu, 0.4f));
        mate.SetPosition(new Vector3(600, -250, 0));
        human.m_Kinematic = false;
        human.SetPosition(new Vector3(320, -250, 0));
        Assert.DoesNotContain(CPUAction.Action3, Presses(cpu, 0.12f));
        Assert.Contains(CPUAction.Action3, Presses(cpu, 0.15f));
    }
}
