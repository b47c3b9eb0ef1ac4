/*
 * Plays the Unity host's part for the game. Boot clears the static choices a previous run left in
 * GameController, builds every asset in memory, installs the localization and market bindings into
 * one container, hooks Build to scene loading and loads Init. Each later scene load runs Build,
 * which fills an inactive root by scene name, injects it, then activates it. Menu and Level
 * assemble screens from the assets MakeAssets keeps in static fields, so MakeAssets must run
 * before any scene is built. Settle then pumps frames until a menu or a level exists.
 */
using System.Collections.Generic;
using System.IO;
using Acme.Localization;
using Acme.Localization.Enums;
using Acme.Market;
using Acme.Merchant;
using Installers;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// The host's part: the project's assets, one container with the project's installers, and a
/// builder for each scene, run when the scene loads. A scene's objects are injected before they
/// become active, as Zenject's scene context does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The one container every scene root is injected from; each Boot replaces it.
    /// </summary>
    public static DiContainer Container;
    /// <summary>
    /// Level catalogues built by MakeAssets. For a Hunt scene, Level uses the first level of
    /// Hunting's first group, and for any other non-battle scene the first of Training's. Battle is
    /// a single level.
    /// </summary>
    public static GameLevelManager Training;
    public static GameLevelManager Hunting;
    public static GameLevel Battle;
    /// <summary>
    /// Three boosters in BoosterType order, 0 to 2. Level pairs them by index with the clear-wind,
    /// max-zoom and score-bonus buttons, and the store sells each for 100 gold.
    /// </summary>
    public static ShootingGameBooster[] Boosters;
    private static ShootingTargetSetting _targets;
    /// <summary>
    /// Arsenal item lists indexed by type: 0 guns, 1 scopes, 2 bullets.
    /// </summary>
    private static List<UI_ArsenalManagerUI.ItemData>[] _items;
    private static StoreItemManager _store;
    private static BattleStageManager _stages;

    /// <summary>
    /// Starts the game as the device does: saves in saveDir, the installers run, then the Init scene.
    /// </summary>
    public static void Boot(string saveDir)
    {
        Host.Reset();
        Application.persistentDataPath = saveDir;
        // With these null, GameController keeps its own level, and ShootingPlayerController.Awake
        // adds a plain gun, scope and bullet instead of the arsenal's choice.
        GameController.gameLevelPrefab = null;
        GameController.gunPrefab = null;
        GameController.redDotPrefab = null;
        GameController.bulletPrefab = null;
        GameController.mPlayer = GameController.oPlayer = null;
        DefaultNamespace.Global.IsButtle = false;
        // Assets come first because every scene builder reads the static fields this fills, and
        // Init is loaded only afterwards.
        MakeAssets();
        Container = new DiContainer();
        // Each installer is injected before its InstallBindings runs, so its own fields are set
        // when it binds into the container. Localization gets an empty group list.
        var localization = Widgets.Add<LocalizationInstaller>(null, "Localization", "_data", Texts(), "_groups",
            Widgets.Set(ScriptableObject.CreateInstance<LanguageGroups>(), "_groups", new LanguageGroup[0]));
        Container.Inject(localization);
        localization.InstallBindings();
        var market = Market();
        Container.Inject(market);
        market.InstallBindings();
        // Subscribed before Init is loaded, so Init and every scene loaded after it get their
        // objects from Build.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("Init");
    }

    /// <summary>
    /// Runs frames until the start settles: the menu, or the first level on a first launch.
    /// </summary>
    public static void Settle()
    {
        // Waits at most 500 frames while neither a level's GameController nor the menu's top bar
        // exists. A first launch can go straight to a level, so either object ends the wait.
        for (int i = 0; i < 500 && Object.FindObjectOfType<GameController>() == null &&
                        Object.FindObjectOfType<UI_MainTopUI>() == null; i++)
        {
            Host.Frame();
        }

        // Ten more frames let the found scene's Start calls and first updates run before the
        // caller reads it.
        Host.Frames(10);
    }

    /// <summary>
    /// Any scene name other than Init, Load and Level is built as a playable level, for example
    /// Training, Hunt or Battle.
    /// </summary>
    private static void Build(string scene)
    {
        var root = new GameObject(scene);
        // The root stays inactive while it is filled, so no Awake runs before the whole tree has
        // been injected below.
        root.SetActive(false);
        switch (scene)
        {
            case "Init":
                root.AddComponent<InitController>();
                break;
            case "Load":
                Widgets.Add<LoadSceneController>(root, "Load");
                break;
            case "Level":
                Menu(root);
                break;
            default:
                Level(root, scene);
                break;
        }

        Container.InjectGameObject(root);
        // Activation now runs Awake and OnEnable on objects whose injected fields are already set.
        root.SetActive(true);
    }

    /// <summary>
    /// A child Canvas sized to the screen, which all of the scene's screens share.
    /// </summary>
    private static GameObject Canvas(GameObject root)
    {
        var canvas = Widgets.Child(root.transform, "Canvas");
        canvas.AddComponent<Canvas>();
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas;
    }

    private static void Menu(GameObject root)
    {
        var canvas = Canvas(root);
        // The level list comes first: its Start plays the first level on a first launch, before
        // the tab group hides it.
        var list = Widgets.Add<UI_GameLevelListUI>(canvas, "LevelList", "levelManager", Training,
            "levelIcon", Widgets.Add<UI_GameLevel_LevelIcon>(null, "LevelIcon"), "lastFlash", new GameObject("Flash").transform);
        list.levelIcon.gameObject.AddComponent<GUI_Button>();
        list.levelIcon.gameObject.AddComponent<GUI_Materials>();
        var content = Widgets.Add<GridLayoutGroup>(canvas, "Content");
        Widgets.Add<GUI_ScrollChildCenter>(list.gameObject, "Scroll", "content", content.GetComponent<RectTransform>());
        list.levelGroupRoot = content.transform;
        list.levelRoot = Widgets.Add<GridLayoutGroup>(content.gameObject, "Group").transform;

        // Tab i is named after UIType i and set to it, so the array index and the tab's type agree
        // for the enum's first five values.
        var tabs = new UI_ButtonTab[5];
        var group = Widgets.Add<UI_ButtonTabGroup>(canvas, "Tabs", "buttons", tabs);
        group.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 100);
        for (int i = 0; i < tabs.Length; i++)
        {
            var tab = Widgets.Child(group.transform, ((UI_ButtonTab.UIType)i).ToString());
            tab.AddComponent<Image>();
            tab.AddComponent<GUI_Button>();
            Widgets.Add<Text>(tab, "Name");
            Widgets.Add<Image>(Widgets.Add<RectTransform>(tab, "Icon").gameObject, "IconImage");
            tabs[i] = Widgets.Set(tab.AddComponent<UI_ButtonTab>(), "uiType", (UI_ButtonTab.UIType)i);
        }

        // The stats panel starts inactive and is given to the top bar as its stat panel, while the
        // tab group is its game panel.
        var stats = Widgets.Child(canvas.transform, "Stats");
        stats.SetActive(false);
        Widgets.Add<UI_PlayerStatUI>(stats, "Stat", "_panelObjects", new[] { group.gameObject });
        Widgets.Add<UI_MainTopUI>(canvas, "Top", "buttonGroup", group, "_gamePanels", new[] { group.gameObject },
            "_statPanels", stats);

        var hunt = Widgets.Add<UI_HuntUI>(canvas, "Hunt", "levelManager", Hunting,
            "groupUI", Widgets.Add<UI_Hunt_GroupUI>(null, "HuntGroup"), "levelUI", Widgets.Add<UI_Hunt_LevelUI>(null, "HuntLevel"));
        hunt.groupUI.gameObject.AddComponent<GUI_Button>();
        hunt.levelUI.gameObject.AddComponent<GUI_Button>();
        hunt.levelUI.gameObject.AddComponent<GUI_Materials>();
        Nest(hunt, "unlockUI", "playButton");

        // The star template is created first because the battle screen takes it as a field. It
        // moves under the battle screen's star root once that screen exists.
        var star = new GameObject("Star");
        star.AddComponent<GUI_Materials>();
        var battle = Widgets.Add<UI_BattleUI>(canvas, "Battle", "levelManager", Training, "battleStageManager", _stages,
            "gameLevel", Battle, "star", star);
        star.transform.SetParent(battle.starRoot);
        var row = Widgets.Add<UI_StageRanking_ItemUI>(null, "RankingRow");
        Widgets.Add<UI_StageRankingUI>(battle.gameObject, "Ranking", "battleStageManager", _stages, "itemUI", row);

        var itemObject = Host.Prefab(new GameObject("ArsenalItem"));
        itemObject.AddComponent<GUI_Materials>();
        var item = Widgets.Fill(Widgets.Set(itemObject.AddComponent<UI_Arsenal_ItemUI>(), "button", itemObject.AddComponent<GUI_Button>()));
        // Lists 0, 1 and 2 of _items become the gun, scope and bullet lists.
        Widgets.Add<UI_ArsenalManagerUI>(canvas, "Arsenal", "itemUI", item, "gunDatas", _items[0],
            "redDotDatas", _items[1], "bulletDatas", _items[2]);

        Widgets.Add<UI_StoreManagerUI>(canvas, "Store", "itemManager", _store,
            "itemUI", Widgets.Add<UI_Store_ItemUI>(null, "StoreItem"));
        var settings = Widgets.Add<UI_GameSettingUI>(canvas, "Settings");
        // One button for each of GameOperatingType 0 and 1. Copying i into type gives each
        // listener its own value. A for-loop's variable is shared by its closures, so without the
        // copy both listeners would pass 2.
        for (int i = 0; i < 2; i++)
        {
            int type = i;
            Widgets.Add<Button>(settings.gameObject, ((GameOperatingType)i).ToString()).onClick.AddListener(() => settings.OnOperatingChange(type));
        }

        Widgets.Add<UI_TipsUI>(canvas, "Tips").gameObject.AddComponent<Cyvotor_TweenRuntime>().hideAfter = 1f;
        Widgets.Add<UI_NoInternetUI>(canvas, "NoInternet");
        Widgets.Add<Rate_Us_UI>(canvas, "RateUs");

        // Four curve points at (0,0,0), (1,1,0), (2,0,0) and (3,1,0), since y is i % 2. The mover
        // and the line renderer both use this curve.
        var curve = Widgets.Add<Cyvotor_BezierCurve>(root, "Curve");
        curve.points = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            curve.points[i] = new GameObject("Point" + i).transform;
            curve.points[i].SetParent(curve.transform);
            curve.points[i].position = new Vector3(i, i % 2, 0);
        }

        Widgets.Add<BezierTest>(root, "Mover", "curve", curve);
        Widgets.Add<Cyvotor_BezierCurveLineRender>(root, "Line", "bezierCurve", curve);
    }

    /// <summary>
    /// The player has no parent and is handed to GameController. The scene name picks the level:
    /// Battle gets the battle level, Hunt the first hunting level, and any other name the first
    /// training level.
    /// </summary>
    private static void Level(GameObject root, string scene)
    {
        var player = Widgets.Add<ShootingPlayerController>(null, "Player");
        Widgets.Add<UI_RedDotUI>(player.gameObject, "RedDot").gameObject.AddComponent<RectTransform>();
        Widgets.Add<GameController>(root, "GameController", "playerController", player,
            "gameLevel", scene == "Battle" ? Battle : scene == "Hunt" ? Hunting.GetGroup(0).GetLevel(0) : Training.GetGroup(0).GetLevel(0));
        if (scene == "Hunt")
        {
            // Hunt scenes get a walkable triangle spanning x -50 to 50 at z 0 and reaching
            // (0,0,100). The area sits at depth z 50.
            NavMesh.Add(new Vector3(-50, 0, 0), new Vector3(50, 0, 0), new Vector3(0, 0, 100));
            var area = Widgets.Add<ShootingCharactersArea>(root, "Area");
            area.transform.position = new Vector3(0, 0, 50);
            // Two deer at x 0 and 5, depth 50. Each has a 0.3-radius head zone one unit above a
            // 0.8-radius body zone. Every zone has one ring worth 1 point, as Target numbers rings
            // from the count down.
            for (int i = 0; i < 2; i++)
            {
                var deer = Widgets.Add<ShootingCharacters>(area.gameObject, "Deer" + i);
                deer.transform.position = new Vector3(i * 5, 0, 50);
                Target(deer.gameObject, ShootingOrganTargetType.Head, new Vector3(i * 5, 1, 50), 0.3f);
                Target(deer.gameObject, ShootingOrganTargetType.Body, new Vector3(i * 5, 0, 50), 0.8f);
            }
        }

        var canvas = Canvas(root);
        var ui = Widgets.Add<UI_GameUI>(canvas, "GameUI");
        foreach (var tween in new[] { ui.windUI, ui.scoreHUDUI })
        {
            tween.AddComponent<Cyvotor_TweenRuntime>();
        }

        ui.stars = new[] { Widgets.Add<Cyvotor_TweenRuntime>(canvas, "Star1"), Widgets.Add<Cyvotor_TweenRuntime>(canvas, "Star2"),
            Widgets.Add<Cyvotor_TweenRuntime>(canvas, "Star3") };
        // Button i is paired with Boosters[i], so this array's order must follow the booster
        // array's order.
        var buttons = new[] { ui.clearWindButton, ui.maxZoomButton, ui.scoreBounsButton };
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.AddComponent<GUI_Materials>();
            Widgets.Fill(Widgets.Set(buttons[i].gameObject.AddComponent<UI_GameUI_GameBoosterUI>(), "booster", Boosters[i]));
        }

        Widgets.Add<UI_GamingUIManager>(canvas, "Manager");
        var complete = Widgets.Add<UI_LevelCompleteUI>(canvas, "Complete", "starLevelIcon",
            new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() });
        Widgets.Set(complete, "battleUI", Widgets.Add<UI_Game_BattleCompleteUI>(complete.gameObject, "BattleComplete").gameObject);
        Widgets.Add<UI_LevelLoseUI>(canvas, "Lose");
        Nest(Widgets.Add<UI_LevelUpUI>(canvas, "LevelUp"), "_upLevelWindow", "_rewardText", "_levelText", "_takeButton", "_videoButton");
        Widgets.Add<UI_PauseUI>(canvas, "Pause");
        Nest(Widgets.Add<UI_TutorUI>(canvas, "Tutor"), "_descriptionWindow", "_descriptText", "_nextButton");
        var operating = Widgets.Add<UI_GameOperatingUI>(canvas, "Operating");
        Widgets.Add<UI_GameOperating_ButtonUI>(operating.buttonUI, "Buttons");
        Widgets.Add<UI_Game_BattleUI>(ui.battleUI, "BattleHUD").roundText.gameObject.AddComponent<Cyvotor_TweenRuntime>();
        // The HUD part that shows each info type, in the order of InfoType.
        var parts = new[] { ui.bulletUI, ui.scoreUI, ui.scoreUI, ui.bulletUI, ui.timeRaceUI, ui.timeRaceUI, complete.gameObject,
            ui.killUI, complete.gameObject };
        // Each InfoType's integer value indexes parts, so the enum's values must run from 0 to 8.
        // Any larger value would throw IndexOutOfRangeException.
        foreach (UI_ShowGameInfo.InfoType type in System.Enum.GetValues(typeof(UI_ShowGameInfo.InfoType)))
        {
            Widgets.Add<UI_ShowGameInfo>(parts[(int)type], type.ToString(), "infoType", type);
        }

        Widgets.Add<UI_ShowVideoBounsInfo>(complete.gameObject, "VideoBonus");
        Widgets.Add<UI_TipsUI>(canvas, "Tips").gameObject.AddComponent<Cyvotor_TweenRuntime>().hideAfter = 1f;
        Widgets.Add<UI_NoInternetUI>(canvas, "NoInternet");
    }

    // Puts the named widgets of a screen inside its window, as a scene file nests them.
    private static void Nest(Component screen, string window, params string[] widgets)
    {
        // The window field must hold a GameObject and each widget field a Component; a field of
        // any other type makes the cast throw.
        var parent = ((GameObject)Widgets.Get(screen, window)).transform;
        foreach (var widget in widgets)
        {
            ((Component)Widgets.Get(screen, widget)).transform.SetParent(parent);
        }
    }

    /// <summary>
    /// Ring i is worth rings - i points, so the centre scores most. With 10 rings and radius 1, a
    /// hit 0.5 from the centre gives index floor(0.5 / 1 * 10) = 5 in ShootingTarget.GetRing, worth
    /// 10 - 5 = 5 points.
    /// </summary>
    private static ShootingTarget Target(GameObject parent, ShootingOrganTargetType organ, Vector3 position, float radius, int rings = 1)
    {
        var go = new GameObject(organ.ToString());
        go.transform.SetParent(parent.transform);
        go.transform.position = position;
        // ShootingTarget.Awake looks for this renderer and hands it the target to build its mesh.
        go.AddComponent<RoundTargetRenderer>();
        var target = go.AddComponent<ShootingTarget>();
        target.organTargetType = organ;
        target.targetRadius = radius;
        target.roundMaterial = new Material();
        target.rings = new ShootingTarget.RingData[rings];
        for (int i = 0; i < rings; i++)
        {
            target.rings[i] = new ShootingTarget.RingData { ring = rings - i };
        }

        return target;
    }

    /// <summary>
    /// Reads Resources/Localization.txt beside the program, one key per line in tab-separated
    /// columns: key, English text, Russian text. Any line with fewer than three columns throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static PlainLocalizationData Texts()
    {
        var languages = new[] { Language.English, Language.Russian };
        var data = Widgets.Set(ScriptableObject.CreateInstance<PlainLocalizationData>(), "_languages", languages);
        Widgets.Set(data, "_codes", new[] { "en", "ru" });
        Widgets.Set(data, "_keys", new List<Key>());
        foreach (var line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization.txt")))
        {
            var columns = line.Split('\t');
            data.Add(columns[0]);
            for (int i = 0; i < languages.Length; i++)
            {
                data.Find(columns[0]).Set(languages[i], columns[i + 1]);
            }
        }

        return data;
    }

    /// <summary>
    /// Builds one coins product and one goods item worth 1000 coins, priced 0.99 under uid
    /// coins1000. The Coins store row names coins1000 as its Uid. Subscriptions and purchases start
    /// empty.
    /// </summary>
    private static MarketSettings Market()
    {
        var coins = new Product("coins");
        var goods = Widgets.Set(Widgets.Set(new Goods(), "_uid", "coins1000"), "_price", 0.99f);
        Widgets.Set(goods, "_reward", new[] { new Valuable { Product = coins, Amount = 1000 } });
        var uid = new MarketUid("coins1000", new[] { new PlatformUid("com.example.coins1000", MarketPlatform.Android) }, 0.99f);
        var market = ScriptableObject.CreateInstance<MarketSettings>();
        Widgets.Set(market, "_uids", Widgets.Set(ScriptableObject.CreateInstance<MarketUids>(), "_list", new[] { uid }));
        Widgets.Set(market, "_goods", Widgets.Set(ScriptableObject.CreateInstance<GoodsList>(), "_list", new[] { goods }));
        Widgets.Set(market, "_products", Widgets.Set(ScriptableObject.CreateInstance<Products>(), "_list", new List<Product> { coins }));
        Widgets.Set(market, "_subscribtions", Widgets.Set(ScriptableObject.CreateInstance<Subscribtions>(), "_list", new MarketUid[0]));
        return Widgets.Set(market, "_purchases", Widgets.Set(ScriptableObject.CreateInstance<Purchases>(), "_list", new Purchase[0]));
    }

    private static void MakeAssets()
    {
        // The target layout for Score levels: one body target at the prefab's origin, radius 1,
        // with 10 rings.
        var setting = new GameObject("Targets");
        Host.Prefab(setting);
        _targets = setting.AddComponent<ShootingTargetSetting>();
        Target(setting, ShootingOrganTargetType.Body, new Vector3(0, 0, 0), 1f, 10);

        // Four training levels chained by unlockPremise and nextLevel. Level 1 is limited to 30
        // seconds and the others to 5 bullets. Levels 1 to 3 have wind of strength 0.5 to 1, and
        // level 2 needs a video to unlock.
        var levels = new GameLevel[4];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = Level("Training" + i, i, "Training", ShootingGameGoalType.Score, new[] { 10, 20, 30 });
            levels[i].limitType = i == 1 ? ShootingGameLimitType.Time : ShootingGameLimitType.Bullet;
            levels[i].bulletLimit = 5;
            levels[i].timeLimit = 30f;
            levels[i].haveWind = i > 0;
            levels[i].minWindIntensity = 0.5f;
            levels[i].maxWindIntensity = 1f;
            levels[i].needVideoUnlock = i == 2;
            levels[i].unlockPremise = i > 0 ? levels[i - 1] : null;
            if (i > 0)
            {
                levels[i - 1].nextLevel = levels[i];
            }
        }

        // Two training groups: levels 0 and 1, then levels 2 and 3.
        Training = Manager(new[] { levels[0], levels[1] }, new[] { levels[2], levels[3] });
        // A Kill goal with star thresholds 1, 2 and 2. It gets no target layout, because Level
        // gives one only to Score goals.
        var hunt = Level("Hunt0", 0, "Hunt", ShootingGameGoalType.Kill, new[] { 1, 2, 2 });
        hunt.bulletLimit = 5;
        Hunting = Manager(new[] { hunt });
        Battle = Level("Battle0", 0, "Battle", ShootingGameGoalType.Score, new[] { 10, 20, 30 });
        Battle.gameMode = ShootingGameMode.Battle;

        _items = new List<UI_ArsenalManagerUI.ItemData>[3];
        // Two items per type. Item 0 has price 0, so ShootingItem.Load treats it as owned from the
        // start, and item 1 costs 500.
        for (int type = 0; type < 3; type++)
        {
            _items[type] = new List<UI_ArsenalManagerUI.ItemData>();
            for (int i = 0; i < 2; i++)
            {
                var prefab = new GameObject(new[] { "Gun", "Scope", "Bullet" }[type] + i);
                Host.Prefab(prefab);
                ShootingItem shootingItem = type == 0 ? prefab.AddComponent<ShootingGun>()
                    : type == 1 ? prefab.AddComponent<ShootingRedDot>() : (ShootingItem)prefab.AddComponent<ShootingBullet>();
                shootingItem.icon = new Sprite();
                shootingItem.price = i * 500;
                var property = type == 0 ? ((ShootingGun)shootingItem).power
                    : type == 1 ? ((ShootingRedDot)shootingItem).zoom : ((ShootingBullet)shootingItem).windResistance;
                property.name = new[] { "Power", "Zoom", "Wind resistance" }[type];
                // Value is (i + 1) * 25 for power and wind resistance, giving 25 and 50 percent,
                // and (i + 1) * 4 for zoom, giving 4 and 8 times.
                property.value = (i + 1) * (type == 1 ? 4 : 25);
                property.icon = new Sprite();
                shootingItem.uiModel = Host.Prefab(new GameObject(prefab.name + "Model"));
                _items[type].Add(new UI_ArsenalManagerUI.ItemData { itemPrefab = prefab, AnaliticName = prefab.name });
            }
        }

        Boosters = new ShootingGameBooster[3];
        _store = ScriptableObject.CreateInstance<StoreItemManager>();
        for (int i = 0; i < Boosters.Length; i++)
        {
            Boosters[i] = ScriptableObject.CreateInstance<ShootingGameBooster>();
            Boosters[i].name = ((ShootingGameBooster.BoosterType)i).ToString();
            Boosters[i].type = (ShootingGameBooster.BoosterType)i;
            Boosters[i].icon = new Sprite();
            _store.gameBoosterDatas.items.Add(new StoreItemData { name = Boosters[i].name, booster = Boosters[i], price = 100,
                priceString = "100", count = 1, icon = new Sprite() });
        }

        // The Video row has an empty Uid, so its 100 coins come through a rewarded video. The
        // Coins row buys 1000 coins through the coins1000 goods.
        _store.coinDatas.items.Add(new StoreItemData { name = "Video", buyType = StoreItemData.StoreItemBuyType.Money, count = 100,
            priceString = "Free", icon = new Sprite() });
        _store.coinDatas.items.Add(new StoreItemData { name = "Coins", buyType = StoreItemData.StoreItemBuyType.Money, count = 1000,
            priceString = "0.99", Uid = "coins1000", icon = new Sprite() });

        _stages = ScriptableObject.CreateInstance<BattleStageManager>();
        foreach (var name in new[] { "Bronze", "Silver", "Gold" })
        {
            // Three battle stages in the order Bronze, Silver, Gold. Gold has a starCount of 0 and
            // the other two have 3.
            _stages.stages.Add(new BattleStage.Stage { name = name, icon = new Sprite(), starCount = name == "Gold" ? 0 : 3 });
        }
    }

    private static GameLevel Level(string name, int id, string scene, ShootingGameGoalType goal, int[] stars)
    {
        var level = ScriptableObject.CreateInstance<GameLevel>();
        level.name = name;
        level.levelID = id;
        level.loadSceneName = scene;
        level.goalType = goal;
        level.starScores = stars;
        // Only Score goals share _targets, so it must exist before any Level call; MakeAssets
        // creates it first.
        level.targetSetting = goal == ShootingGameGoalType.Score ? _targets : null;
        return level;
    }

    private static GameLevelManager Manager(params GameLevel[][] groups)
    {
        var manager = ScriptableObject.CreateInstance<GameLevelManager>();
        manager.groups = new GameLevelGroup[groups.Length];
        for (int i = 0; i < groups.Length; i++)
        {
            // One GameLevelGroup for each array passed, kept in the order given.
            manager.groups[i] = new GameLevelGroup { levels = groups[i] };
        }

        return manager;
    }
}
