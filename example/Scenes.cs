/*
 * Builds the menu and the round as scenes for the engine, with Register storing a builder for each
 * at Engine.Scenes[0] and [1]. Each builder runs through Build, which clears the shared roots
 * list. It then lets the scene method create and wire objects through Obj, Txt and Img, and only
 * after that activates the roots. Prefab makes objects kept out of roots, so they stay inactive,
 * and Set fills private fields by reflection. Scenes must be built one at a time, as all of them
 * use the one static roots list.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The two scenes of the build settings, made in code as the Unity editor would load them: each object
/// is made inactive, its fields are filled as in the inspector, then the scene's objects are activated.
/// Art, sounds and effects are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the roots of the scene being built: Obj adds each parentless object, Build
    /// activates them, and the next Build clears the list.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    public static void Register()
    {
        Engine.Scenes[0] = () => Build(Menu);
        Engine.Scenes[1] = () => Build(Round);
    }

    static void Build(System.Action scene)
    {
        // Clearing first keeps the roots of the previous scene from being activated again.
        roots.Clear();
        scene();
        // Activation waits until the scene method returns, so no object is active while its own
        // fields or those of its siblings are still being set up.
        foreach (var root in roots) root.SetActive(true);
    }

    static void Menu()
    {
        var world = Obj("WorldInit").AddComponent<WorldInit>();
        world.prefabs = world.dontDestroyOnLoadPrefabs = world.randomSpawn = new GameObject[0];
        // AdCarrier is made as a prefab, so it is not in roots and is not activated with the
        // scene.
        world.GBNHZShowCarry = Prefab("AdCarrier");
        world.GBNHZShowCarry.AddComponent<GBNHZshow>();
        // The menu's controller gets its own fresh challenge list from Challenges().
        Obj("GameController").AddComponent<GameController>().selectedChallenges = Challenges();

        var canvas = Obj("Canvas");
        var loading = Obj("Loading", canvas);
        var menuPanel = Obj("Menu", canvas);
        var shopPanel = Obj("Shop", canvas);
        var coins = Txt("Coins", menuPanel);
        var menu = Obj("MenuController").AddComponent<menuController>();
        (menu.loadingPanel, menu.menu, menu.shop) = (loading, menuPanel, shopPanel);
        // There are three rows, as many as Challenges() returns, and each row's Skip object
        // carries both the Button and the Image.
        menu.challengesPanels = new ChallengePanel[3];
        for (int i = 0; i < 3; i++)
        {
            var skip = Obj("Skip" + i, menuPanel);
            menu.challengesPanels[i] = new ChallengePanel {
                nameText = Txt("Challenge" + i, menuPanel), skipPrice = Txt("SkipPrice" + i, menuPanel),
                skipButton = skip.AddComponent<Button>(), skipImage = skip.AddComponent<Image>() };
        }

        var shop = Obj("ShopManager").AddComponent<shopManager>();
        shop.models = new GameObject[3];
        shop.characterSprite = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            shop.models[i] = Obj("Character" + i, shopPanel);
            shop.characterSprite[i] = Obj("CharacterCard" + i, shopPanel);
            // Only CharacterCard0 keeps its own active flag set, and the other two are switched
            // off as they are made.
            shop.characterSprite[i].SetActive(i == 0);
        }
        // Prices go by character index: character 0 costs 0, the others 500 and 1000.
        shop.modelsPrice = new[] { 0, 500, 1000 };
        shop.boughtModels = new bool[3];
        shop.price = Obj("Price", shopPanel);
        shop.btnBuyText = Txt("BuyText", shopPanel);
        // The menu's Coins text and the shop's ShopCoins text go in one array.
        shop.moneyTexts = new[] { coins, Txt("ShopCoins", shopPanel) };
        shop.records = Txt("Records", shopPanel);
        shop.CheatButton1 = Obj("Test1", shopPanel);
        shop.CheatButton2 = Obj("Test2", shopPanel);
        shop.CheatButton1.AddComponent<Button>();
        shop.CheatButton2.AddComponent<Button>();
        // Five upgrades of three levels each.
        shop.itemCost1 = new float[] { 100, 200, 300 };
        shop.itemCost2 = new float[] { 100, 200, 300 };
        shop.itemCost3 = new float[] { 150, 300, 450 };
        shop.itemCost4 = new float[] { 100, 200, 300 };
        shop.itemCost5 = new float[] { 200, 400, 600 };
        // Levels start at 0 with a maximum of 3 each, one step per cost in each itemCost array and
        // per cell of each bar.
        shop.itemLevel = new int[5];
        shop.itemLevelMax = new[] { 3, 3, 3, 3, 3 };
        shop.valueItem = new float[5];
        (shop.coinImg, shop.btnItem, shop.txtItem, shop.txtItemCost, shop.bar) = (new Image[5], new Button[5], new Text[5], new Text[5], new Bar[5]);
        for (int i = 0; i < 5; i++)
        {
            shop.txtItem[i] = Txt("Item" + i, shopPanel);
            shop.btnItem[i] = Obj("Upgrade" + i, shopPanel).AddComponent<Button>();
            shop.txtItemCost[i] = Txt("ItemCost" + i, shopPanel);
            shop.coinImg[i] = Img("CoinIcon" + i, shopPanel);
            // All three cells of bar i share the name Bar i, so show prints them as Bar0 x3 and so
            // on.
            shop.bar[i] = new Bar { cells = new[] { Img("Bar" + i, shopPanel), Img("Bar" + i, shopPanel), Img("Bar" + i, shopPanel) } };
        }
    }

    static void Round()
    {
        var gc = Obj("GameController").AddComponent<GameController>();
        gc.selectedChallenges = Challenges();
        gc.soundSouce = gc.gameObject.AddComponent<AudioSource>();
        gc.soundClip = new[] { new AudioClip(), new AudioClip() };
        gc.maxChasers = 4;
        // The town: ground of half side 50 around the start.
        CharacterController.groundHalfSide = 50;
        // The coin prefab is made once here and shared with the building below.
        gc.coinPrefab = Coin();

        var ui = Obj("UIController").AddComponent<UIController>();
        var canvas = Obj("Canvas");
        var game = Obj("Game", canvas);
        var pause = Obj("Pause", canvas);
        var lose = Obj("Lose", canvas);
        // Pause and Lose are made inactive, so of the three panels only Game is active when the
        // roots are activated.
        pause.SetActive(false);
        lose.SetActive(false);
        // There is one entry per state, each naming the panels of that state.
        ui.gamePanels = new[] {
            new GamePanel { state = GameState.Game, panels = new[] { game } },
            new GamePanel { state = GameState.Pause, panels = new[] { pause } },
            new GamePanel { state = GameState.Lose, panels = new[] { lose } } };
        // These UIController fields are private, so Set fills them by name; a misspelt name makes
        // GetField return null and SetValue throw NullReferenceException.
        Set(ui, "distanceText", Txt("Distance", game));
        Set(ui, "damageColor", new Color(1, 0, 0, 0.5f));
        var overlay = Img("DamageOverlay", game);
        // The overlay starts fully transparent, while damageColor above is a half-opaque red.
        overlay.color = new Color(1, 0, 0, 0);
        Set(ui, "damageImage", overlay);
        Set(ui, "controlButtonsImages", new[] { Img("AttackButton", game), Img("JumpButton", game) });

        // The player is a root at the origin, tagged Player.
        var player = Obj("Player", null, Vector3.zero, "Player");
        var pl = gc.pl = player.AddComponent<playerController>();
        pl.cc = player.AddComponent<CharacterController>();
        pl.cc.radius = 1;
        pl.rb = player.AddComponent<Rigidbody>();
        (pl.hitSound, pl.summonSound) = (player.AddComponent<AudioSource>(), player.AddComponent<AudioSource>());
        pl.sndAttack = Obj("AttackSound", player);
        // StartPose is a separate root, left at the origin where the player also starts.
        pl.startPose = Obj("StartPose").transform;
        (pl.chicksin, pl.attakers) = (new List<Chick>(), new List<GameObject>());
        pl.healthBar = Img("HealthBar", game);
        pl.eggBar = Img("EggBar", game);
        pl.btnEgg = Obj("EggButton", game);
        pl.btnEgg.AddComponent<Button>();
        pl.txtChicks = Txt("Flock", game);
        pl.txtPauseInfo = Txt("PauseInfo", pause);
        pl.attackTime = 0.6f;
        // Three character models are children of the player, each with an Animator added before
        // its modelController.
        pl.playerModel = new modelController[3];
        for (int i = 0; i < 3; i++)
        {
            var model = Obj("Character" + i, player);
            model.AddComponent<Animator>();
            pl.playerModel[i] = model.AddComponent<modelController>();
        }
        // The egg prefab is tagged Chick and holds a Chick component; being a prefab, it stays
        // inactive.
        pl.eggPrefab = Prefab("Egg", "Chick");
        pl.eggPrefab.AddComponent<Chick>();
        Obj("Joystick", game).AddComponent<Joystick>();
        var heart = Img("Heart", game).gameObject.AddComponent<heartBeat>();
        (heart.endColor, heart.hpBar) = (Color.red, pl.healthBar);

        var spawner = Obj("Spawner").AddComponent<spawnBots>();
        spawner.enemyBox = Obj("EnemyBox").transform;
        var heli = Prefab("Helicopter");
        // The rotor is a child of the helicopter prefab, and its rotTo is set to the vertical
        // axis.
        Obj("Rotor", heli).AddComponent<heli>().rotTo = Vector3.up;
        spawner.helicopter = new[] { heli };
        // The helicopter spawn point is 20 up and 40 ahead.
        spawner.heliSpawnPos = new[] { Obj("HeliSpawn", null, new Vector3(0, 20, 40)).transform };

        // In front of the player, who faces +z: a building, a prop, a solid prop and, farther, traffic.
        var crash = Prefab("CrashEffect");
        // The building has health 3 and a collider of radius 2.5, 15 ahead; Build gives a building
        // 3 chasers to spawn and every other type 1.
        var building = Build("Building", new Vector3(0, 0, 15), ObjectType.Building, 3, 2.5f, crash);
        building.haveCoin = true;
        // Obj parents CoinAnchor before positioning it, so (0, 5, 15) is a world position: 5 units
        // above the building's base at (0, 0, 15).
        building.coinPos = Obj("CoinAnchor", building.gameObject, new Vector3(0, 5, 15)).transform;
        building.coinObj = gc.coinPrefab;
        building.buildCrashed = Prefab("Ruins");
        Build("Prop", new Vector3(0, 0, 24), ObjectType.Object, 1, 1, crash);
        Build("SolidProp", new Vector3(0, 0, 30), ObjectType.SolidObject, 1, 1, crash);
        var car = Build("Car", new Vector3(0, 0, 45), ObjectType.Car, 1, 1.5f, crash);
        car.gameObject.tag = "car";
        // Turned 180 degrees about y, the car's forward is -z, so aiPasiveCar moves it from z = 45
        // toward the start at 1 unit per second.
        car.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        car.gameObject.AddComponent<aiPasiveCar>().speed = 1;

        // The Worm trigger lies 8 units behind the start.
        var worm = Obj("Worm", null, new Vector3(0, 0, -8), "Worm").AddComponent<BoxCollider>();
        worm.isTrigger = true;
        // There are three waypoints tagged SpawnPoint: two at 20 ahead and 20 to either side, and
        // one 20 behind.
        foreach (var p in new[] { new Vector3(20, 0, 20), new Vector3(-20, 0, 20), new Vector3(0, 0, -20) })
            Obj("Waypoint", null, p, "SpawnPoint");
        gc.chasers = new[] { Chaser("Man"), Chaser("Dog") };
        Obj("Bullet", null, new Vector3(0, 20, 40)).AddComponent<heliBullet>();
    }

    /// <summary>
    /// Each call makes a new list, so the menu and the round never share Challenge objects, and
    /// isCompleted starts false in both.
    /// </summary>
    static List<Challenge> Challenges() => new List<Challenge> {
        new Challenge { index = 0, name = "Run 10 m in 3 s without a hit", skipPrice = 50, noDamage = true, neededTime = 3, neededDistance = 10 },
        new Challenge { index = 1, name = "Wreck a building", skipPrice = 100 },
        new Challenge { index = 2, name = "Hatch a chick", skipPrice = 200 } };

    static build Build(string name, Vector3 at, ObjectType type, int health, float radius, GameObject crash)
    {
        var b = Obj(name, null, at).AddComponent<build>();
        (b.type, b.health, b.crashPart, b.chasersToSpawn) = (type, health, crash, type == ObjectType.Building ? 3 : 1);
        // The box collider's radius is the sphere radius that every collider has here.
        b.gameObject.AddComponent<BoxCollider>().radius = radius;
        return b;
    }

    static GameObject Coin()
    {
        // The coin is an inactive prefab with a trigger of radius 1.5.
        var coin = Prefab("Coin");
        coin.AddComponent<coin>();
        var trigger = coin.AddComponent<BoxCollider>();
        (trigger.isTrigger, trigger.radius) = (true, 1.5f);
        return coin;
    }

    static GameObject Chaser(string kind)
    {
        // Each chaser is a prefab tagged enemy and named by kind, with one model prefab named kind
        // plus Model and a healthMax of 30.
        var chaser = Prefab(kind, "enemy");
        var ai = chaser.AddComponent<aiChaser>();
        var model = Prefab(kind + "Model");
        model.AddComponent<Animator>();
        (ai.nameBot, ai.models, ai.healthMax, ai.sqrDistanceMax, ai.sqrDistanceMin) = (kind, new[] { model }, 30, 900, 4);
        ai.healthBar = Img("EnemyHealth", chaser);
        ai.deathParticles = Prefab("DeathParticles");
        ai.deathParticles2 = Prefab("Blood");
        ai.screamMale = ai.screamFemale = ai.screamDog = Prefab("Scream");
        // The agent has speed 6, and the chaser has a trigger collider of radius 1.
        chaser.AddComponent<NavMeshAgent>().speed = 6;
        var trigger = chaser.AddComponent<BoxCollider>();
        (trigger.isTrigger, trigger.radius) = (true, 1);
        return chaser;
    }

    // A scene object, made inactive when it is a root; children follow their parent.
    static GameObject Obj(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // A root starts inactive and waits in roots for Build, while a child only gets parented.
        if (parent == null) { g.SetActive(false); roots.Add(g); }
        else g.transform.SetParent(parent.transform);
        // The position is set after parenting, so at is a world position either way.
        g.transform.position = at;
        return g;
    }

    // A prefab asset: it stays inactive, and Instantiate makes active copies.
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // A prefab is never added to roots, so Build never activates it.
        var g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        return g;
    }

    static Text Txt(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();
    static Image Img(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

    // A private [SerializeField] field, as the inspector fills it.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
