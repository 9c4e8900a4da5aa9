using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;
using Xunit;

public class FighterTests : TestHost
{
    PlayerManager manager;

    /// <summary>
    /// A versus on the plain stage in the start's LevelDM scene, human fighters of the given
    /// characters, one team each, played until it is in game; then they stand 300 apart on the
    /// ground, the first facing right at the others.
    /// </summary>
    PlayerControlScript[] Match(params int[] a_characters) => Match(a_characters, 0);

    /// <summary>The same with the last a_cpus fighters played by the computer.</summary>
    PlayerControlScript[] Match(int[] a_characters, int a_cpus)
    {
        Scenes.Boot();
        PermanentGameProperties properties = PermanentGameProperties.instance;
        foreach (var value in new[] { ("mode", "SHOOTOUT"), ("stage", "Stage"), ("speed", "1"), ("nbWinningRounds", "3"), ("timeLimit", "-1"), ("FriendlyFire", "0") })
            properties.SetValue(value.Item1, value.Item2, false);
        SetPlayers(a_characters, a_cpus);
        properties.m_CurrentGameMask = 1 << ConstantDefs.FLAG_CANSHIELD;

        EngineHost.RunFrames(1);
        EngineHost.LoadSceneNow("LevelDM");
        manager = Object.FindObjectOfType<PlayerManager>();
        Assert.True(EngineHost.RunUntil(() => manager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 10));
        PlayerControlScript[] fighters = a_characters.Select((c, i) => manager.getPlayer(i)).ToArray();
        for (int i = 0; i < fighters.Length; i++)
        {
            fighters[i].SetPosition(new Vector3(i * 300 - 300, -250, 0));
            fighters[i].setPlayerDirection(i == 0 ? 1 : -1);
        }
        EngineHost.RunFrames(2);
        return fighters;
    }

    static bool Landed(PlayerControlScript a_fighter) => EngineHost.RunUntil(() => a_fighter.m_CollisionFlags[(int)Direction.BOTTOM], 3f);

    static void Hold(KeyCode a_key, float a_seconds)
    {
        EngineHost.SetKey(a_key, true);
        EngineHost.RunSeconds(a_seconds);
        EngineHost.SetKey(a_key, false);
        EngineHost.RunFrames(1);
    }

    [Fact]
    public void HeldKeysRunTurnJumpDoubleJumpAndFlyAndThePreventSwitchesAndInversionApply()
    {
        PlayerControlScript maurice = Match(0, 1)[0];
        Assert.Equal(-250f, maurice.transform.position.y, 0);
        var events = new List<string>();
        maurice.onDoublejump += () => events.Add("doublejump");
        maurice.onJetpackStart += () => events.Add("jetpack");
        maurice.onJetpackStop += () => events.Add("stop");

        float x = maurice.transform.position.x;
        EngineHost.SetKey(KeyCode.RightArrow, true);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(maurice._maxSpeed, maurice.m_Velocity.x, 1);
        Assert.True(maurice.transform.position.x > x + 50);
        EngineHost.SetKey(KeyCode.RightArrow, false);
        EngineHost.SetKey(KeyCode.LeftArrow, true);
        EngineHost.RunFrames(2);
        Assert.Equal(-1, maurice.getPlayerDirection());
        Assert.True(maurice.transform.FindChild("Sprite").GetComponent<tk2dSprite>().FlipX);
        Assert.True(maurice.m_Velocity.x < 0);
        EngineHost.SetKey(KeyCode.LeftArrow, false);
        EngineHost.RunSeconds(1f);
        Assert.Equal(0f, maurice.m_Velocity.x);
        Assert.Equal(ConstantDefs.ANM_IDLE, maurice.transform.FindChild("Sprite").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

        // Jump from the ground; in the air, once, a double jump; held, the jetpack lifts.
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.RunFrames(2);
        Assert.Equal(PhysicsConstants.MAX_Y_VELOCITY_ASC - PhysicsConstants.GRAVITY * Time.fixedDeltaTime, maurice.m_Velocity.y, 1);
        EngineHost.RunUntil(() => maurice.m_Velocity.y < 0, 2f);
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.RunFrames(2);
        Assert.Equal(new[] { "doublejump" }, events);
        Assert.True(maurice.m_Velocity.y > PhysicsConstants.MAX_Y_VELOCITY_ASC);
        EngineHost.RunUntil(() => maurice.m_Velocity.y < 0, 2f);
        Hold(KeyCode.Space, 0.5f);
        Assert.Equal(new[] { "doublejump", "jetpack", "stop" }, events);
        Assert.True(maurice.m_Velocity.y > 0);

        // The switches: no jump, no flight, no shot, no control at all.
        Assert.True(Landed(maurice));
        maurice.preventJumpingKey = true;
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.RunFrames(2);
        Assert.Equal(0f, maurice.m_Velocity.y, 3);
        maurice.preventJumpingKey = false;
        maurice.preventJetpacking = true;
        Hold(KeyCode.Space, 0.5f);
        Assert.Equal(3, events.Count);
        maurice.preventJetpacking = false;
        maurice.preventShooting = true;
        EngineHost.PressKey(KeyCode.A);
        EngineHost.RunFrames(2);
        Assert.True(maurice.readyToFire);
        maurice.preventShooting = false;
        maurice.preventControlHandling = true;
        Assert.True(Landed(maurice));
        Hold(KeyCode.RightArrow, 0.3f);
        Assert.Equal(0f, maurice.m_Velocity.x, 3);
        maurice.preventControlHandling = false;

        maurice.invertXAxis = true;
        EngineHost.SetKey(KeyCode.RightArrow, true);
        EngineHost.RunSeconds(0.3f);
        Assert.True(maurice.m_Velocity.x < 0);
        Assert.Equal(-1, maurice.getPlayerDirection());
    }

    static void Press(KeyCode a_key)
    {
        EngineHost.PressKey(a_key);
        EngineHost.RunFrames(2);
    }

    [Fact]
    public void ShotsFollowTheRateHitsAndHeartsMoveTheLifeShieldsBlockAndTheFighterDiesAtZero()
    {
        PlayerControlScript[] fighters = Match(0, 1, 2);
        PlayerControlScript maurice = fighters[0], cesar = fighters[1];
        int shots = 0;
        maurice.onShoot += a_shooter => shots++;

        // One shot per Fire clip, which hits the rival in range; a shell as it reloads, ready again
        // when the clip ends.
        Assert.Equal(18f, maurice.rateOfFire);
        Press(KeyCode.A);
        Press(KeyCode.A);
        Assert.Equal(1, shots);
        Assert.False(maurice.readyToFire);
        EngineHost.RunSeconds(0.4f);
        Assert.Equal(90f, cesar.lifeGaugeManager.gauge_current);
        Assert.Equal(100f, fighters[2].lifeGaugeManager.gauge_current);
        ShotgunShellGenerationScript shell = Object.FindObjectOfType<ShotgunShellGenerationScript>();
        Assert.True(shell.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.False(maurice.readyToFire);
        EngineHost.RunSeconds(0.2f);
        Assert.True(maurice.readyToFire);
        Press(KeyCode.A);
        Assert.Equal(2, shots);
        EngineHost.RunSeconds(0.6f);

        // Against the rival, Shoot is a melee. A shield raised just before the blow blocks it
        // perfectly and gives 25 SP; held on, it only breaks under the next blow.
        PermanentGameProperties.instance.playerActions[1].Load("Shield=Key:D");
        ShieldHandler cesarShield = cesar.GetComponent<ShieldHandler>();
        float sp = cesar.superGaugeManager.gauge_current, life = cesar.lifeGaugeManager.gauge_current;
        maurice.SetPosition(cesar.transform.position + new Vector3(-20, 0, 0));
        EngineHost.RunFrames(2);
        EngineHost.SetKey(KeyCode.D, true);
        Press(KeyCode.A);
        Assert.True(cesarShield.isShielding);
        EngineHost.RunSeconds(0.6f);
        Assert.True(cesarShield.isShielding);
        Assert.Equal(sp + 25f, cesar.superGaugeManager.gauge_current);
        Press(KeyCode.A);
        EngineHost.RunSeconds(0.3f);
        Assert.False(cesarShield.isShielding);
        Assert.Equal(life, cesar.lifeGaugeManager.gauge_current);
        EngineHost.SetKey(KeyCode.D, false);
        EngineHost.RunSeconds(0.3f);

        // A melee blow takes the Melee skill's damage once its shot window ends.
        Press(KeyCode.A);
        EngineHost.RunSeconds(0.2f);
        Assert.True(cesar.GetComponent<ShootablePlayerScript>().isShot());
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(life - 20f, cesar.lifeGaugeManager.gauge_current);

        // A heart he touches gives its 25 points back.
        GameObject heart = PoolManager.instance.InstantiatePooled("HeartCollectable", cesar.transform.position, Quaternion.identity);
        EngineHost.RunFrames(2);
        Assert.Equal(life + 5f, cesar.lifeGaugeManager.gauge_current);
        Assert.False(heart.activeSelf);

        // At zero the fighter dies: dying, knocked out, then dead when the KO animation ends.
        cesar.lifeGaugeManager.spendGauge(life - 5f);
        EngineHost.RunSeconds(1f);
        Press(KeyCode.A);
        // The killing blow slows time down for a moment.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<KOAnimationScript>() != null, 4f));
        Assert.Equal(0f, cesar.lifeGaugeManager.gauge_current);
        Assert.True(cesar.isDying());
        KOAnimationScript ko = Object.FindObjectOfType<KOAnimationScript>();
        Assert.Equal(1, ko.playerNumber);
        ko.stop();
        Assert.True(cesar.isDead());
        Assert.False(cesar.isFollowable());
        Assert.Equal(2, manager.getLivingPlayersCount());
    }

    /// <summary>The collectables n draws for the player bring, each put back in the pool after.</summary>
    static List<string> Draw(ItemGenerator a_generator, PlayerControlScript a_player, int a_count)
    {
        var names = new List<string>();
        for (int i = 0; i < a_count; i++)
        {
            var before = Object.FindObjectsOfType<CollectableItemScript>();
            a_generator.generateItem(a_player, Vector3.zero);
            foreach (CollectableItemScript item in Object.FindObjectsOfType<CollectableItemScript>().Except(before))
            {
                names.Add(item.name.Replace("(Clone)", ""));
                PoolManager.instance.DestroyPooled(item.gameObject);
            }
        }
        return names;
    }

    [Fact]
    public void ItemsComeBySituationAndAreTakenCarriedThrownAndDropped()
    {
        PlayerControlScript maurice = Match(0, 1)[0];
        // A generator that loads the items with grenades forbidden and rockets locked.
        PermanentGameProperties.instance.m_forbiddenItems.Add("grenade");
        ProgressionManager.instance.m_unlockables["ITEM_rocket"] = new Unlockable { m_title = "ITEM_rocket" };
        ItemGenerator generator = new GameObject("Generator").AddComponent<ItemGenerator>();
        EngineHost.RunFrames(1);
        EngineHost.SetRandomSeed(5);

        // Past the match's first half, default: every group but the empty one; no skill item (none
        // can be taken), no forbidden or locked item.
        manager.victoryCounts[0] = manager.victoryCounts[1] = 2;
        List<string> drawn = Draw(generator, maurice, 300);
        Assert.Equal(300, drawn.Count);
        Assert.Contains("HeartCollectable", drawn);
        Assert.Contains("DynamiteCollectable", drawn);
        Assert.Contains("MinefieldCollectable", drawn);
        Assert.DoesNotContain(drawn, n => new[] { "Speed", "Damage", "Range", "Melee", "Rate" }.Any(s => n.StartsWith(s)));
        Assert.DoesNotContain("GrenadeCollectable", drawn);
        Assert.DoesNotContain("RocketCollectable", drawn);
        // One power-down at a time: none while one lies in the level.
        GameObject lying = PoolManager.instance.InstantiatePooled("InvertedCollectable", Vector3.zero, Quaternion.identity);
        Assert.DoesNotContain(Draw(generator, maurice, 100), n => n.EndsWith("Collectable") && new[] { "Minefield", "Invisible", "Inverted", "Seasickness", "Fastforward" }.Any(p => n.StartsWith(p)));
        PoolManager.instance.DestroyPooled(lying);
        // Sudden death: weapons only.
        maurice.lifeGaugeManager.spendGauge(70);
        manager.m_SuddenDeathMode = true;
        Assert.All(Draw(generator, maurice, 50), n => Assert.Contains(n, new[] { "DynamiteCollectable", "StickyCollectable", "MineCollectable", "BoomarangCollectable" }));
        manager.m_SuddenDeathMode = false;

        // Touching a weapon takes it; another weapon is refused while one is held, more of the same
        // adds up.
        var taken = new List<Object>();
        maurice.onPickupItem += taken.Add;
        maurice.onDetachItem += taken.Add;
        Transform dynamite = generator.generateItem("DynamiteCollectable", maurice.transform.position, 2);
        EngineHost.RunFrames(2);
        Assert.True(maurice.hasItemAttached("DynamiteItem"));
        Assert.False(dynamite.gameObject.activeSelf);
        Transform mine = generator.generateItem("MineCollectable", maurice.transform.position, 2);
        EngineHost.RunFrames(2);
        Assert.True(mine.gameObject.activeSelf);
        PoolManager.instance.DestroyPooled(mine.gameObject);
        generator.generateItem("DynamiteCollectable", maurice.transform.position, 2);
        EngineHost.RunFrames(2);
        DynamiteLauncherScript held = maurice.GetComponentInChildren<DynamiteLauncherScript>();
        Assert.Equal(4, held.actualCount);
        Assert.Equal(2, taken.Count);

        // Throw launches a lit dynamite from the pool, one fewer held.
        EngineHost.RunFrames(1);
        Press(KeyCode.D);
        ExplosiveScript thrown = Object.FindObjectsOfType<ExplosiveScript>().Single(e => e.name.StartsWith("Dynamite"));
        Assert.Equal(maurice, thrown.owner);
        Assert.True(thrown.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal(3, held.actualCount);

        // Dropping leaves the weapon's collectable with what was left.
        maurice.dropItem();
        Assert.False(maurice.hasItemAttached());
        Assert.Equal(held, taken.Last());
        CollectableItemScript dropped = Object.FindObjectsOfType<CollectableItemScript>().Single(c => c.name.StartsWith("DynamiteCollectable"));
        Assert.Equal(3, dropped.count);
        Assert.Equal(maurice.transform.position, dropped.transform.position);

        // A mine stuck on the ground goes off when an opponent steps in its zone: its blast hurts
        // him, less far off, and no one once its clip has ended.
        PlayerControlScript cesar = manager.getPlayer(1);
        GameObject laid = PoolManager.instance.InstantiatePooled("Mine", cesar.transform.position + Vector3.right * 100, Quaternion.identity);
        laid.GetComponent<MineScript>().SetOwner(maurice);
        EngineHost.RunSeconds(1f);
        Vector3 blast = laid.transform.position + Vector3.up * 20;
        cesar.SetPosition(blast);
        EngineHost.RunSeconds(1f);
        Assert.False(laid.activeSelf);
        Assert.InRange(cesar.lifeGaugeManager.gauge_current, 60f, 99f);
        maurice.SetPosition(blast);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(30f, maurice.lifeGaugeManager.gauge_current);
    }

    [Fact]
    public void InPracticeAMineOfTheComputerGoesOffUnderTheFighterWhoStepsOnIt()
    {
        // The rules the menu's Practice item sets, a fighter on the keyboard and the computer.
        Scenes.Boot();
        Menu main = new XMLParser(false).XML_parseFile<Menu>("menus", "m_").Single(m => m.m_name == "Main");
        foreach (MenuSetter setter in main.m_options.Single(o => o.m_name == "Practice").m_setters)
            PermanentGameProperties.instance.SetValue(setter.m_key, setter.m_value, false);
        SetPlayers(new[] { 0, 1 }, 1);
        EngineHost.RunFrames(1);
        EngineHost.LoadSceneNow("LevelPractice");
        manager = Object.FindObjectOfType<PlayerManager>();
        Assert.True(EngineHost.RunUntil(() => manager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME, 10));
        PlayerControlScript maurice = manager.getPlayer(0), cpu = manager.getPlayer(1);
        maurice.SetPosition(new Vector3(-300, -250, 0));
        cpu.SetPosition(new Vector3(300, -250, 0));
        EngineHost.RunFrames(2);

        GameObject laid = PoolManager.instance.InstantiatePooled("Mine", maurice.transform.position + Vector3.right * 100, Quaternion.identity);
        laid.GetComponent<MineScript>().SetOwner(cpu);
        EngineHost.RunSeconds(1f);
        // Practice gives the life back at once: the hurt shows as the gauge falling short of full.
        bool hurt = false;
        maurice.lifeGaugeManager.onGaugeNotFull += () => hurt = true;
        maurice.SetPosition(laid.transform.position + Vector3.up * 20);
        EngineHost.RunSeconds(1f);
        Assert.False(laid.activeSelf);
        Assert.True(hurt);
    }

    /// <summary>
    /// The power-down of that id picked by the picker: PlayerManager.launchPowerdown starts it when
    /// its banner's clip ends. Each banner frame starts from a seed whose first eight draws are over
    /// one half, so that the 50% roll, whichever draw of its frame it is, picks the opponents.
    /// </summary>
    void PowerDown(int a_id, PlayerControlScript a_picker)
    {
        int seed = 0;
        do EngineHost.SetRandomSeed(++seed); while (Enumerable.Range(0, 8).Any(i => Random.value < 0.5f));
        manager.launchPowerdown(a_picker, a_id);
        EngineHost.RunFrames(2);
        Assert.True(EngineHost.RunUntil(() => { EngineHost.SetRandomSeed(seed); return GameObject.Find("Powerdown") == null; }, 3f));
    }

    [Fact]
    public void PowerDownsStrikeTheOpponentsPauseAndEndAfterTheirDurationUndoingThemselves()
    {
        PlayerControlScript[] fighters = Match(0, 1, 2);
        PlayerControlScript picker = fighters[0];
        PlayerControlScript[] opponents = fighters.Skip(1).ToArray();
        EngineHost.FrameTime = 1f / 20f;

        // Mine field: eight waves of mines thrown over the level, and it is over at once.
        PowerDown(0, picker);
        MineScript[] mines = Object.FindObjectsOfType<MineScript>();
        Assert.InRange(mines.Length, 8, 16);
        Assert.All(mines, m => Assert.True(m.GetComponent<Rigidbody2D>().velocity.magnitude >= 300));
        Assert.False(manager.isPowerdownPerforming());

        // Invisible: the opponents vanish for ten seconds.
        PowerDown(1, picker);
        Assert.All(opponents, o => Assert.Equal(0f, o.transform.FindChild("Sprite").GetComponent<tk2dSprite>().color.a));
        Assert.Equal(1f, picker.transform.FindChild("Sprite").GetComponent<tk2dSprite>().color.a);
        EngineHost.RunSeconds(10.2f);
        Assert.False(manager.isPowerdownPerforming());
        Assert.All(fighters, f => Assert.Equal(1f, f.transform.FindChild("Sprite").GetComponent<tk2dSprite>().color.a));

        // Inverted: the opponents are confused; a pause holds the count down back.
        PowerDown(2, picker);
        Assert.All(opponents, o => Assert.True(o.invertXAxis && o.transform.FindChild("HUD/Status").gameObject.activeSelf));
        Assert.False(picker.invertXAxis);
        manager.pausePowerDown(3f);
        EngineHost.RunSeconds(12f);
        Assert.True(manager.isPowerdownPerforming());
        EngineHost.RunSeconds(1.2f);
        Assert.False(manager.isPowerdownPerforming());
        Assert.All(fighters, f => Assert.False(f.invertXAxis || f.transform.FindChild("HUD/Status").gameObject.activeSelf));

        // Sea sickness: the cameras sway, and stand still again at the end.
        Transform cameras = GameObject.Find("Cameras").transform;
        PowerDown(3, picker);
        EngineHost.RunSeconds(1.5f);
        Assert.NotEqual(0f, cameras.localEulerAngles.z);
        EngineHost.RunSeconds(9f);
        Assert.False(manager.isPowerdownPerforming());
        Assert.Equal(0f, cameras.localEulerAngles.z);

        // Fast forward: the game runs half as fast again, for twenty seconds of game time.
        PowerDown(4, picker);
        Assert.Equal(1.5f, Time.timeScale);
        Assert.NotNull(GameObject.Find("tk2dGUICamera/FastForwardVisualFeedback(Clone)"));
        EngineHost.RunSeconds(12f);
        Assert.True(manager.isPowerdownPerforming());
        EngineHost.RunSeconds(2f);
        Assert.False(manager.isPowerdownPerforming());
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("tk2dGUICamera/FastForwardVisualFeedback(Clone)"));
    }

    [Fact]
    public void AComputerFighterReplacesTheHumanScriptAndOwnsItsWeapons()
    {
        PlayerControlScript fox = Match(new[] { 0, 3 }, 1)[1];
        Assert.IsType<PlayerCPUControlScript>(fox);
        Assert.Single(fox.GetComponents<PlayerControlScript>());
        Assert.All(fox.GetComponentsInChildren<WeaponScript>(), w => Assert.Same(fox, w.origin));
        Assert.True(EngineHost.RunUntil(() => ((PlayerCPUControlScript)fox).m_target != null, 2f));
    }
}
