// The host's part for the fighters and their items: the tk2d sprite collections and animation
// libraries the *_DDD definitions declare, the character prefabs Characters/<Name>, what a fighter
// instantiates (shell, CPU detection, KO animation, fast-forward overlay), the HUD presenter a match
// scene hands PlayerManager, and the item prefabs (collectables, carried items, thrown weapons).
// Plain prefab objects with the components and children the code gets from them; no game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using tk2dDDLNS;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Character prefab name (= skin prefix), its super and its hit handling.</summary>
    static readonly (string name, Type super, Type shootable)[] Fighters =
    {
        ("Maurice", typeof(SuperMauriceHandler), typeof(ShootablePlayerScript)),
        ("Cesar", typeof(SuperCesarHandler), typeof(ShootablePlayerScript)),
        ("ElBruto", typeof(SuperBrutoHandler), typeof(ShootablePlayerScript)),
        ("Fox", typeof(SuperFoxHandler), typeof(ShootablePlayerFoxScript)),
        ("EvilTwin", typeof(SuperEvilTwinHandler), typeof(ShootablePlayerScript)),
        ("GoodTwin", typeof(SuperGoodTwinHandler), typeof(ShootablePlayerScript)),
        ("Zombie", typeof(SuperZombieHandler), typeof(ShootablePlayerZombieScript)),
        ("Boss", typeof(SuperBossHandler), typeof(ShootableShevilScript)),
    };

    /// <summary>Carried weapons: item id, launcher, thrown prefab, seconds before it blows (0: it decides).</summary>
    static readonly (string id, Type launcher, string thrown, float fuse)[] Weapons =
    {
        ("grenade", typeof(DynamiteLauncherScript), "Grenade", 2f),
        ("dynamite", typeof(DynamiteLauncherScript), "Dynamite", 3f),
        ("sticky", typeof(DynamiteLauncherScript), "Sticky", 2f),
        ("mine", typeof(DynamiteLauncherScript), "Mine", 0f),
        ("rocket", typeof(DynamiteLauncherScript), "Rocket", 0f),
        ("boomarang", typeof(BoomarangLauncherScript), "Boomarang", 0f),
    };

    public static void FighterPrefabs()
    {
        SpriteCollections();
        Prefab("ShotgunShell", typeof(tk2dSprite), typeof(Rigidbody2D), typeof(ShotgunShellGenerationScript));
        Prefab("KOAnimation", typeof(Animation), typeof(KOAnimationScript)).GetComponent<Animation>().clip = Clip("KOAnimation", 1f, (1f, "stop"));
        // The CPU's zones: shooting, as far as a shot reaches each side; shielding, close around.
        // On Ignore Raycast, so that shots pass through them.
        GameObject detection = Prefab("CPUDetection", typeof(ShootCPUDetection));
        detection.layer = 2;
        BoxCollider2D zone = detection.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(900, 80);
        zone.isTrigger = true;
        GameObject bubble = Child(detection, "BubbleDetection", typeof(BubbleCPUDetection));
        bubble.layer = 2;
        zone = bubble.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(200, 200);
        zone.isTrigger = true;
        GameObject fastForward = EngineHost.CreatePrefab("FastForwardVisualFeedback");
        Child(fastForward, "Sprite", typeof(tk2dSprite));
        Child(Child(fastForward, "Lines", typeof(FastForwardVisualFeedback)), "Line", typeof(tk2dSprite));
        ItemPrefabs();
        SuperPrefabs();
        foreach (var fighter in Fighters) Fighter(fighter.name, fighter.super, fighter.shootable);
    }

    /// <summary>
    /// What the supers instantiate: the level-2 sparks, the counter's halo, Fox's shield (a ring of
    /// beacons, each beam reaching the next), Maurice's crosshair and the "Control it" notice it
    /// shares with the rocket.
    /// </summary>
    static void SuperPrefabs()
    {
        Prefab("SuperInvincibilitySparks", typeof(ParticleSystem));
        Light2D halo = Prefab("HaloCounter", typeof(Light2D)).GetComponent<Light2D>();
        halo.LightBeamRange = 120;
        halo.LightBeamSize = 60;
        halo.gameObject.AddComponent<HaloCounter>();
        GameObject shield = Prefab("FoxShield", typeof(SuperFoxShield));
        var beacons = new SuperFoxBeacon[4];
        for (int i = 0; i < beacons.Length; i++)
        {
            GameObject beacon = Child(shield, "Beacon" + i, typeof(tk2dSprite));
            beacon.transform.localPosition = Quaternion.AngleAxis(90 * i, Vector3.forward) * Vector3.right * 40;
            beacon.AddComponent<BoxCollider2D>().size = new Vector2(12, 12);
            StageTrigger(Child(beacon, "Laser", typeof(tk2dTiledSprite), typeof(tk2dSpriteAnimator)), 8, 50);
            beacons[i] = beacon.AddComponent<SuperFoxBeacon>();
        }
        for (int i = 0; i < beacons.Length; i++)
        {
            SuperFoxBeacon next = beacons[(i + 1) % beacons.Length];
            beacons[i].m_nextBeacon = next;
            next.m_previousBeacon = beacons[i];
            // The beams burn from the start; damage, stun and push are placeholders for the editor's.
            FoxLaserBeamWeaponScript beam = beacons[i].transform.FindChild("Laser").gameObject.AddComponent<FoxLaserBeamWeaponScript>();
            beam.activated = true;
            beam.damage = 20;
            beam.shotDuration = 0.3f;
            beam.impactForce = new Vector3(10, 10, 0);
            beam.m_beacon = beacons[i];
            beam.m_nextBeacon = next;
        }
        Child(Prefab("SniperAim", typeof(tk2dSprite)), "Bullets", typeof(tk2dClippedSprite));
        Prefab("Control_it", typeof(tk2dSprite));
    }

    /// <summary>Each DDD skin set: a "_Sprites" prefab holding its frames' sprites, an "_Anims" prefab holding its clips.</summary>
    static void SpriteCollections()
    {
        foreach (Type type in typeof(PlayerControlScript).Assembly.GetTypes())
        {
            if (!type.IsSubclassOf(typeof(tk2dDataDefinition)) || type.IsAbstract) continue;
            foreach (DefinitionSet set in ((tk2dDataDefinition)Activator.CreateInstance(type)).Record())
            {
                tk2dSpriteCollectionData sprites = null;
                foreach (tk2dDDLNS.SpriteCollection collection in set.SpriteCollections)
                {
                    sprites = Prefab(collection.Name, typeof(tk2dSpriteCollectionData)).GetComponent<tk2dSpriteCollectionData>();
                    sprites.spriteDefinitions = set.AnimationCollections.SelectMany(a => a.Clips).SelectMany(c => c.Frames)
                        .Select(f => f.SpriteName).Distinct().Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
                }
                foreach (tk2dDDLNS.AnimationCollection animations in set.AnimationCollections)
                    Prefab(animations.Name, typeof(tk2dSpriteAnimation)).GetComponent<tk2dSpriteAnimation>().clips = animations.BuildClips(sprites);
            }
        }
    }

    static void Fighter(string a_name, Type a_super, Type a_shootable)
    {
        GameObject root = EngineHost.CreatePrefab("Characters/" + a_name);
        root.tag = ConstantDefs.TAG_PLAYER;
        // The body's box first: the launchers take the first box in the fighter as its body.
        GameObject collider = Child(root, "Collider");
        collider.tag = ConstantDefs.TAG_PLAYER;
        // A user layer of the fighters' bodies alone, that the others' rays report.
        collider.layer = 11;
        collider.AddComponent<BoxCollider2D>().size = new Vector2(20, 40);

        GameObject body = Part(root, "Sprite", a_name, "Torso");
        GameObject head = Child(body, "Head");
        Part(head, "Sprite", a_name, "Head");
        GameObject itemHud = Child(head, "ItemHUD");
        Child(itemHud, "Item1", typeof(tk2dSprite));
        Child(itemHud, "Item2", typeof(tk2dSprite));
        itemHud.AddComponent<ItemSmallView>();
        Part(Child(body, "Legs"), "Sprite", a_name, "Legs");

        GameObject shotgun = Child(body, "Shotgun");
        GameObject gun = Part(shotgun, "Sprite", a_name, "Shotgun");
        gun.AddComponent<ParticleSystem>();
        ParticuleWeaponScript pellets = gun.AddComponent<ParticuleWeaponScript>();
        pellets.shotDuration = 0.3f;
        pellets.impactForce = new Vector3(10, 5, 0);
        gun.AddComponent<ShotgunFiringScript>();
        Child(gun, "Super");
        Child(gun, "Impact");
        Child(shotgun, "ShellGenerationPoint");
        MeleeWeaponScript melee = shotgun.AddComponent<MeleeWeaponScript>();
        melee.shotDuration = 0.3f;
        melee.impactForce = new Vector3(15, 10, 0);
        if (a_super == typeof(SuperCesarHandler))
        {
            GameObject flames = Child(shotgun, "FlameThrower");
            Child(flames, "ParticlesAttack", typeof(ParticleSystem), typeof(FlameWeaponScript));
            Child(flames, "ParticlesDefault", typeof(ParticleSystem));
        }

        GameObject jetpack = Child(body, "Jetpack");
        GameObject pack = Part(jetpack, "Sprite", a_name, "Jetpack");
        Child(Child(pack, "Light"), "Point light", typeof(Light), typeof(FlashScript));
        Child(jetpack, "Smoke", typeof(ParticleSystem));
        Child(jetpack, "CPUAim");

        GameObject hud = Child(root, "HUD");
        hud.transform.localPosition = new Vector3(0, 30, 0);
        GameObject life = Child(hud, "LifeGauge", typeof(GaugeController));
        Child(life, "Bar", typeof(tk2dClippedSprite));
        Child(life, "White", typeof(tk2dClippedSprite));
        life.AddComponent<LifeGaugeSmallView>();
        GameObject super = Child(hud, "SuperGauge");
        super.AddComponent<GaugeController>().gauge_current = 0;
        Child(super, "ClippedBarSprite", typeof(tk2dClippedSprite));
        super.AddComponent<SuperGaugeView>();
        foreach (string sprite in new[] { "SuddenDeath", "Team", "SpriteMode", "Arrow", "Status" }) Child(hud, sprite, typeof(tk2dSprite));

        Child(root, "Blood", typeof(ParticleSystem));
        Child(root, "SuperParticle", typeof(ParticleSystem));
        Child(root, "BlockAnchor");
        Child(root, "ComboAnchor");

        root.AddComponent<Rigidbody2D>().isKinematic = true;
        root.AddComponent<Seeker>();
        root.AddComponent<SkinHandler>();
        root.AddComponent<SkillsHandler>();
        root.AddComponent<PlayerSpriteHandler>();
        ShootablePlayerScript shootable = (ShootablePlayerScript)root.AddComponent(a_shootable);
        shootable.koAnimPrefab = ((GameObject)Resources.Load("KOAnimation")).transform;
        root.AddComponent(a_super);
        root.AddComponent<ShieldHandler>();
        root.AddComponent<DoublejumpHandler>();
        root.AddComponent<ComboHandler>();
        PlayerControlScript control = root.AddComponent<PlayerControlScript>();
        // The ground the level is laid on.
        control.m_StrongCollisionLayers = new[] { new SingleUnityLayer { m_LayerIndex = LayerMask.NameToLayer("Middleground") } };
        // The rays also report the other fighters' bodies; they start within the box's corners.
        control.m_extraCollisionLayerMask = 1 << collider.layer;
        control.m_CollisionMargin = 2;
    }

    /// <summary>A body part: sprite and animator on the default skin's collection and library.</summary>
    static GameObject Part(GameObject a_parent, string a_name, string a_fighter, string a_part)
    {
        GameObject part = Child(a_parent, a_name);
        part.AddComponent<tk2dSprite>().Collection = ((GameObject)Resources.Load(a_fighter + "_" + a_part + "Default_Sprites")).GetComponent<tk2dSpriteCollectionData>();
        part.AddComponent<tk2dSpriteAnimator>().Library = ((GameObject)Resources.Load(a_fighter + "_" + a_part + "Default_Anims")).GetComponent<tk2dSpriteAnimation>();
        return part;
    }

    /// <summary>
    /// The item prefabs items names: "&lt;Id&gt;Collectable" pickups; for weapons also the carried
    /// "&lt;Id&gt;Item" and the thrown weapon.
    /// </summary>
    static void ItemPrefabs()
    {
        Collectable("heart", typeof(HeartCollectableItem));
        Collectable("super", typeof(SuperCollectibleItem));
        foreach (string skill in new[] { ConstantDefs.SKILL_SPEED, ConstantDefs.SKILL_FIRE, ConstantDefs.SKILL_RANGE, ConstantDefs.SKILL_MELEE, ConstantDefs.SKILL_RATE })
            ((SkillItemScript)Collectable(skill, typeof(SkillItemScript))).skillName = skill;
        string[] powerdowns = { "minefield", "invisible", "inverted", "seasickness", "fastforward" };
        for (int i = 0; i < powerdowns.Length; i++)
            ((PowerDownItemScript)Collectable(powerdowns[i], typeof(PowerDownItemScript))).m_PowerdownId = i;

        foreach (var weapon in Weapons)
        {
            string id = char.ToUpper(weapon.id[0]) + weapon.id.Substring(1);
            GameObject item = EngineHost.CreatePrefab(id + "Item");
            DynamiteLauncherScript launcher = (DynamiteLauncherScript)item.AddComponent(weapon.launcher);
            launcher.dynamitePrefab = weapon.thrown;
            launcher.timeBeforeExplosion = weapon.fuse;
            launcher.minLaunchForce = new Vector3(200, 150, 0);
            launcher.maxLaunchForce = new Vector3(500, 300, 0);
            launcher.itemImageName = "item_" + weapon.id;
            launcher.itemImageSmallName = "itemsmall_" + weapon.id;
            launcher.collectiblePrefab = id + "Collectable";
            ((CollectablePermanentItemScript)Collectable(weapon.id, typeof(CollectablePermanentItemScript))).prefabItem = item.transform;
        }

        foreach (string name in new[] { "Grenade", "Dynamite" }) Thrown(name, typeof(ExplosiveScript));
        Thrown("Sticky", typeof(TrailRenderer), typeof(tk2dSpriteAnimator), typeof(StickyScript));
        // The mine arms on its support; a fighter in its zone sets off its "go" clip, whose last frame (event 99) blows it.
        GameObject mine = Thrown("Mine");
        StageAnimator(mine, StageClip(ConstantDefs.ANM_MINE_READY, 1), StageClip(ConstantDefs.ANM_MINE_GO, 3, 99));
        mine.AddComponent<MineScript>();
        mine.AddComponent<SelfExplodeAnimation>();
        StageTrigger(Child(mine, "DetectionZone", typeof(MineDetectionScript)), 80, 40);
        GameObject rocket = Thrown("Rocket", typeof(RocketScript));
        Child(rocket, "Sprite", typeof(tk2dSprite));
        Child(rocket, "Shootable", typeof(BoxCollider2D), typeof(ShootableRocketScript));
        Child(Thrown("Boomarang", typeof(BoomarangScript)), "Sprite", typeof(tk2dSprite));
    }

    static CollectableItemScript Collectable(string a_id, Type a_script)
    {
        // It bobs where it lies: kinematic.
        GameObject pickup = Prefab(char.ToUpper(a_id[0]) + a_id.Substring(1) + "Collectable", typeof(tk2dSprite));
        pickup.AddComponent<Rigidbody2D>().isKinematic = true;
        pickup.AddComponent<BoxCollider2D>().isTrigger = true;
        return (CollectableItemScript)pickup.AddComponent(a_script);
    }

    static GameObject Thrown(string a_name, params Type[] a_scripts)
    {
        GameObject thrown = Prefab(a_name, typeof(tk2dSprite), typeof(Rigidbody2D), typeof(BoxCollider2D));
        foreach (Type script in a_scripts) thrown.AddComponent(script);
        return thrown;
    }

    /// <summary>
    /// The HUD panel a match scene gives PlayerManager (characterPresenterPrefab), one per player:
    /// face, name, life and super bars, victory marks and the held item.
    /// </summary>
    public static Transform CharacterPresenter()
    {
        GameObject presenter = EngineHost.CreatePrefab("CharacterPresenter");
        Child(Child(presenter, "FaceSprite", typeof(tk2dSprite)), "Cross", typeof(tk2dSprite));
        GameObject victory = Child(presenter, "Victory");
        Child(victory, "VictorySlots", typeof(tk2dClippedSprite));
        Child(victory, "VictoryMarks", typeof(tk2dClippedSprite));
        victory.AddComponent<VictoryView>();
        foreach (var bar in new[] { ("LifeBar", typeof(HorizontalClippedGaugeView)), ("SuperBar", typeof(SuperGaugeView)) })
        {
            GameObject gauge = Child(presenter, bar.Item1);
            Child(gauge, "ClippedBarSprite", typeof(tk2dClippedSprite));
            gauge.AddComponent(bar.Item2);
        }
        Child(presenter, "MashTextMesh", typeof(tk2dTextMesh));
        Child(presenter, "NameTextMesh", typeof(tk2dTextMesh));
        GameObject item = Child(presenter, "ItemView");
        Child(item, "ItemViewSprite", typeof(tk2dSprite));
        Child(item, "Count", typeof(tk2dTextMesh));
        item.AddComponent<ItemView>();
        presenter.AddComponent<CharacterPresenterHandler>();
        return presenter.transform;
    }
}
