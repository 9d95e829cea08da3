// The three scenes as the Unity editor would have saved them: each builder makes the scene's
// objects with the game's real classes and sets their inspector fields. A scene is built under
// inactive roots and switched on at the end, so every Awake sees its fields set. Components are
// created in Script Execution Order (Start runs in creation order).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;
using Object = UnityEngine.Object;

/// <summary>
/// Each public method builds one whole scene from nothing. The only state kept between calls is the
/// market handed to the constructor, which Login passes to MarketManager.
/// </summary>
class SceneBuilder
{
    readonly Markets mMarket;
    public SceneBuilder(Markets market) { mMarket = market; }

    /// <summary>
    /// Builds a parentless object that starts inactive, so nothing placed under it wakes until the
    /// builder switches the root on. The cast to Transform picks that overload of Go, because a
    /// bare null would fit both the Transform and the Component overloads.
    /// </summary>
    static GameObject Root(string name) => Go(name, (Transform)null, false);
    /// <summary>
    /// A notification badge child, used on footer tabs and on the card prefabs.
    /// </summary>
    static UINotification Badge(Component parent) => Make<UINotification>("Badge", parent);

    /// <summary>
    /// Add runs Fill before the builder's action, so by the time this action runs it expects
    /// AmountText to be set. It renames that text after the counter (Coins, Gems, RewardCoins...)
    /// so counters can be told apart in the hierarchy.
    /// </summary>
    static UICurrencyCounter Counter(string name, Component parent, CurrencyType type)
        => Make<UICurrencyCounter>(name, parent, c => { c.type = type; c.AmountText.name = name; });

    /// <summary>
    /// Make runs the caller's setter first; only then is the window's own object switched off. It
    /// stays off even after the scene root is activated.
    /// </summary>
    static T Window<T>(string name, Component parent, Action<T> set = null) where T : Component
    {
        var w = Make(name, parent, set);
        // The following step only acts when T has public EnLayout and FaLayout fields that both
        // hold a GameObject. Every public Text field whose name ends in En then moves under
        // EnLayout, and one ending in Fa or FA moves under FaLayout. For example, a TitleEn field
        // would go under EnLayout and a TitleFA field under FaLayout.
        w.gameObject.SetActive(false);   // windows start closed
        // An info window's English texts sit in its EnLayout, the Farsi ones in its FaLayout.
        if (typeof(T).GetField("EnLayout")?.GetValue(w) is GameObject en && typeof(T).GetField("FaLayout")?.GetValue(w) is GameObject fa)
            foreach (var f in typeof(T).GetFields())
                if (f.GetValue(w) is Text t && (f.Name.EndsWith("En") || f.Name.EndsWith("Fa") || f.Name.EndsWith("FA")))
                    t.transform.SetParent((f.Name.EndsWith("En") ? en : fa).transform, false);
        return w;
    }

    /// <summary>
    /// Alpha 0 makes the CanvasGroup's contents invisible while its object stays active, unlike a
    /// window, which is switched off.
    /// </summary>
    static void Hidden(CanvasGroup g) => g.alpha = 0;

    // ------------------------------------------------------------------ Login
    /// <summary>
    /// The boot scene: the persistent managers (kept through every scene load), the login screen,
    /// and GameManager, created last so every OnGameStarted subscriber has started before it.
    /// </summary>
    public void Login()
    {
        var p = Root("Managers");
        // Every manager below is a child of this root, so all of them survive scene loads along
        // with it.
        Object.DontDestroyOnLoad(p);
        Make<MarketManager>("MarketManager", p.transform, m => m.CurrentMarket = mMarket);
        Make<Setting>("Setting", p.transform, s => { s.MinSensitivity = 0.5f; s.MaxSensitivity = 3f; });
        var player = Make<Player>("Player", p.transform);
        Make<MapsData>("MapsData", p.transform, m => m.Maps = GameData.Maps());
        Make<SoundManager>("SoundManager", p.transform);
        Make<MusicManager>("MusicManager", p.transform);
        // GameData.Perks, GunRig, Shop and Widgets are passed directly as the setter, so each one
        // configures its component after Fill.
        var perks = Make<PerkManager>("PerkManager", p.transform, GameData.Perks);
        var guns = Make<GunManager>("GunManager", p.transform, GameData.GunRig);
        var shop = Make<ShopData>("ShopData", p.transform, GameData.Shop);
        var widgets = Make<WidgetManager>("WidgetManager", p.transform, GameData.Widgets);
        var deck = Make<DeckManager>("DeckManager", p.transform, d => { d.HowManyDeckAvailable = 8; d.HowManyUnlockAtFirst = 3; });
        var daily = Make<DailyGiftManager>("DailyGiftManager", p.transform, d => d.Gifts = GameData.DailyGifts());
        var boxes = Make<AvailableLootBoxManager>("AvailableLootBoxManager", p.transform);
        Make<LevelUpManager>("LevelUpManager", p.transform);
        Make<EnergyManager>("EnergyManager", p.transform, e => e.BaseEnergy = 5);
        Make<StopwatchManager>("StopwatchManager", p.transform);
        Make<CardPicker>("CardPicker", p.transform);
        // The ad SDK manager is made as a child of AdManager inside AdManager's own setter, and
        // the field is linked to it there.
        Make<AdManager>("AdManager", p.transform, a => a.AppiManager = Make<YouAppiManager>("YouAppi", a));
        var sdk = Make<Sdkbox.IAP>("SdkboxIAP", p.transform);
        // The SDK component has to exist before IAPManager so that IAPManager's field can point at
        // it. The event hookups that follow also need both objects.
        var iap = Make<IAPManager>("IAPManager", p.transform, m => m.IAPSdkBox = sdk);
        // The SDK's inspector events, wired to IAPManager as the scene wires them.
        sdk.onInitialized += iap.On_Init;
        sdk.onSuccess += iap.On_Succes;
        sdk.onFailure += iap.On_Failture;
        sdk.onCanceled += iap.On_Canceled;
        Make<AnalyticsManager>("AnalyticsManager", p.transform);
        Make<GiftManager>("GiftManager", p.transform);
        Make<RewardShowingManager>("RewardShowingManager", p.transform);
        // Loading gets its CanvasGroup from Add, because Loading's entry in the Needs table asks
        // for one. Hidden makes the loading screen start invisible.
        Make<Loading>("Loading", p.transform, l => Hidden(l.GetComponent<CanvasGroup>()));
        UI(p.transform);
        Make<ResolutionManager>("ResolutionManager", p.transform, r => { r.MaxHeightSize = 1920; r.TimeToChangeQualityAuto = 10; });
        Make<CameraShake>("CameraShake", p.transform);
        var tests = Make<TestManager>("TestManager", p.transform);
        // The three test components sit on TestManager's own object, next to TestManager.
        Add<Tests.AutoAimingTest>(tests.gameObject);
        Add<Tests.FastForwrdTest>(tests.gameObject);
        Add<Tests.TestTemplate>(tests.gameObject);

        // TutorialManager keeps itself (DontDestroyOnLoad); its live Tutorial panel is its child.
        var tutorialRoot = Root("TutorialManager");
        // The Tutorial is built under its own inactive root. Its buttons call the Tutorial's
        // handlers directly.
        var tutorial = Make<Tutorial>("Tutorial", tutorialRoot.transform, t =>
        {
            // Its buttons: the full-screen skip overlay, and the highlight over the step's target.
            Add<Button>(t.SkipOverLay, b => b.onClick.AddListener(t.On_Click));
            Make<Button>("HighLight", t, b => b.onClick.AddListener(t.HighLight_OnClick));
        });
        // The panel is switched off before TutorialManager receives it as its TutorialPrefab.
        tutorial.gameObject.SetActive(false);
        // TutorialManager sits on the root object itself. Its Tutorial child already exists when
        // the setter runs.
        var tutorials = Add<TutorialManager>(tutorialRoot, t => { t.TutorialPrefab = tutorial; t.TutorialPhasesData = GameData.Tutorials(); });

        // The debug panel keeps itself too, and hides itself unless this is a debug build.
        var debugRoot = Root("DebugPanel");
        // ButtonWindow starts off.
        Add<DebugPanel>(debugRoot, d => d.ButtonWindow.SetActive(false));
        Make<GameStat>("GameStat", debugRoot.transform);

        var login = Root("LoginCanvas");
        Add<LoginManager>(login, l => l.VersionText.name = "Version");

        var gm = Root("GameManager");
        // DataStore lists its nodes in this order: player, guns, every Perk under PerkManager,
        // then shop, boxes, deck, daily gifts, tutorials and widgets. The true argument makes
        // inactive perks count too. With three perks, for example, the list has 2 + 3 + 6 = 11
        // entries, each wrapped as a DataClientInfo that holds the component's GameObject.
        Add<DataStore>(gm, d => d.Nodes = new Component[] { player, guns }.Concat(perks.GetComponentsInChildren<Perk>(true))
            .Concat(new Component[] { shop, boxes, deck, daily, tutorials, widgets })
            .Select(c => new DataClientInfo { GameObject = c.gameObject }).ToArray());
        // GameManager is added after DataStore on the same object, and its root is the last one
        // created in this scene.
        Add<GameManager>(gm, g => g.SaveDataQuota = 3);

        // Roots are switched on in this order, so the persistent managers wake before the
        // tutorial, debug, login and GameManager roots.
        foreach (var root in new[] { p, tutorialRoot, debugRoot, login, gm }) root.SetActive(true);
        // Init is called only once every object is active and the IAPManager handlers are attached
        // to the SDK's events.
        sdk.Init();
    }

    /// <summary>UIManager with its dialog box manager and alert pool (used from every scene).</summary>
    static void UI(Transform parent)
    {
        // The dialog box and alert are prefab templates that never wake; copies are made from them
        // at runtime.
        var dialog = Prefab<UIDialogBox>("DialogBox");
        var dialogs = Make<UIDialogBoxManager>("Dialogs", parent, d => d.DialogPrefab = dialog);
        // Alert.NextAlert instantiates this prefab under UIManager's transform whenever its pool
        // of returned alerts is empty.
        var alert = Prefab<UIAlert>("Alert", a => a.AlertColor = Color.red);
        Make<UIManager>("UIManager", parent, u =>
        {
            u.DialogManager = dialogs;
            u.AlertPrefab = alert;
            // The settings window is stored as a plain UIWindow. The language and credit windows
            // become its children, so they live inside it.
            u.SettingWindow = Window<UIWindow>("SettingWindow", u);
            u.RateWindow = Window<UIRateWindow>("RateWindow", u);
            // The settings window's buttons: the language and credit windows sit in it.
            var language = Window<UILanguageSelect>("LanguageWindow", u.SettingWindow);
            var credits = Window<UICreditWindow>("CreditWindow", u.SettingWindow);
            Make<Button>("LanguageButton", u.SettingWindow, b => b.onClick.AddListener(language.OpenWindow));
            Make<Button>("CreditsButton", u.SettingWindow, b => b.onClick.AddListener(credits.OpenWindow));
            // The Open method group is bound to the RateWindow that exists at this point, so
            // replacing the field later would not rebind the button.
            Make<Button>("RateButton", u.SettingWindow, b => b.onClick.AddListener(u.RateWindow.Open));
        });
    }

    // ------------------------------------------------------------------ MainMenu
    public void MainMenu()
    {
        var root = Root("MainMenu");
        Make<MainMenuManger>("MainMenuManger", root.transform);   // first: it sets the current stage
        // The drop manager is set up exactly as in the Game scene: a half-second travel time and a
        // deviation factor of 0.5.
        Make<UIItemDropedManager>("Drops", root.transform, d =>
        {
            d.CurrencyDropItem = Prefab<UIDropItem>("DropItem");
            d.TravelTime = 0.5f;
            d.DistanceDeviationFactor = 0.5f;
        });
        Make<LootBoxManager>("LootBoxManager", root.transform, m =>
        {
            // One LootBox is made per lootBoxType value, named after that value plus "Box". Boxes
            // and Icon come from the same types array, so Boxes[i] and Icon[i] both belong to
            // types[i].
            var types = (lootBoxType[])Enum.GetValues(typeof(lootBoxType));
            // The card shown over the open box (hidden until a tap on the box shows it).
            var card = Window<UILootBoxCard>("LootCard", m.LootCamera.transform);
            m.Boxes = types.Select(t => Make<LootBox>(t + "Box", m, b => b.LootCard = card)).ToArray();
            m.Icon = types.Select(t => Sprite(t + "BoxIcon")).ToArray();
        });

        var ui = Make<MUIManager>("MenuCanvas", root.transform);
        var header = Go("Header", ui);
        // The level text moves out of the canvas root into the header, next to the coin and gem
        // counters.
        ui.LevelText.transform.SetParent(header.transform, false);
        ui.CoinCounter = Counter("Coins", header.transform, CurrencyType.Coin);
        ui.GemCounter = Counter("Gems", header.transform, CurrencyType.Gem);
        ui.LevelBar = Make<MUILevelBar>("LevelBar", header.transform, l => l.LevelText.name = "Level");

        // The page strip: one page per Panels value, in enum order, five pages wide.
        var strip = ui.PanelsParrent;
        strip.name = "Panels";
        // A width of 5000 shared by five pages gives each page 1000 units.
        Rect(strip).sizeDelta = new Vector2(5000, 1600);
        // Each page is an empty child of the strip, named after its Panels value, and stored in a
        // dictionary keyed by that value.
        var pages = ((Panels[])Enum.GetValues(typeof(Panels))).ToDictionary(x => x, x => Go(x.ToString(), strip.transform).transform);
        var footer = Go("Footer", ui);
        // Each footer tab is given its page's Panels value and a badge of its own.
        ui.Toggles = pages.Keys.Select(x => Make<MUIFooterButton>(x + "Tab", footer.transform, b =>
        {
            b.panelsType = x;
            b.Notification = Badge(b);
        })).ToArray();

        // Windows (closed until opened).
        var windows = Go("Windows", ui);
        // The info windows for perks, guns and cards all sit in the shared Windows group rather
        // than on their pages.
        ui.UpgradeInfo = Window<MUIPerkInfo>("PerkInfo", windows.transform);
        ui.DailyGift = Window<MUIDailyGiftWindow>("DailyGiftWindow", windows.transform, w =>
        {
            w.GiftPrefab = Prefab<MUIDailyGift>("GiftCell");
            // Grid gives the cell container a RectTransform and a GridLayoutGroup.
            w.ParentTransform = Grid("GiftCells", w);
            // The countdown texts sit in TimerObject, shown only while no gift can be claimed.
            w.EnTimer.transform.SetParent(w.TimerObject.transform, false);
            w.FaTimer.transform.SetParent(w.TimerObject.transform, false);
        });
        // BigReward is not a Window, so it stays active and is only made invisible.
        ui.BigReward = Make<UIBigReward>("BigReward", windows.transform, b => Hidden(b.GetComponent<CanvasGroup>()));

        // Home: play, gifts, earned boxes.
        var home = pages[Panels.Home];
        ui.PlayButton.transform.SetParent(home, false);
        // The Play button is moved onto the Home page and wired to Start_OnClick.
        ui.PlayButton.onClick.AddListener(ui.Start_OnClick);
        Make<LanguageText>("PlayLabel", ui.PlayButton, l => { l.EnText = "PLAY"; l.FaText = "بازی"; });
        // The free gift's label, icon and count sit on its button.
        Make<MUIGiftManager>("Gifts", home, g =>
        {
            // The free gift's label, reward icon and count text are all moved under its Button
            // object.
            foreach (var part in new Component[] { g.ButtonText, g.RewardType, g.CountText })
                part.transform.SetParent(g.Button.transform, false);
        });
        ui.ProgressBar = Make<MUILootBoxReward>("EarnedBoxes", home, r => r.UnClaimedNumberText.name = "Unclaimed");

        // Guns.
        Make<MUIGunPanel>("GunPanel", pages[Panels.Guns], g =>
        {
            // Badge(c) puts the badge under the prefab's root, so every instantiated card carries
            // its own badge.
            g.CardPrefab = Prefab<MUIGunCard>("GunCard", c => c.Notification = Badge(c));
            g.ContentParrent = Grid("GunCards", g);
            g.InfoWindow = Window<MUIGunInfo>("GunInfo", windows.transform);
        });

        // Perks.
        Make<MUIPerkWindow>("PerkWindow", pages[Panels.Perks], w =>
        {
            w.UpgradButtonPrefab = Prefab<MUIPerkButton>("PerkButton", b => b.Notification = Badge(b));
            w.ButtonsParent = Grid("PerkButtons", w);
        });

        // Shop.
        Make<MUIShopWindow>("ShopWindow", pages[Panels.Shop], s =>
        {
            s.CardPrefab = Prefab<MUIShopCard>("ShopCard");
            // Gem, coin and box packs each get their own parent, so the shop can fill the three
            // groups separately.
            s.GemsParent = Go("GemPacks", s).transform;
            s.CoinsParent = Go("CoinPacks", s).transform;
            s.BoxesParent = Go("BoxPacks", s).transform;
        });
        // The cooldown text sits in TimerLayout, shown only while waiting for the next video.
        Make<MUIShopVideo>("ShopVideo", pages[Panels.Shop], v =>
        {
            v.TimerText.name = "VideoTimer";
            v.TimerText.transform.SetParent(v.TimerLayout.transform, false);
        });

        // Gadgets: widget cards and the deck.
        Make<MUICardWindow>("CardWindow", pages[Panels.Gadgets], w =>
        {
            w.CardPrefab = Prefab<MUIWidgetCard>("WidgetCard", c => c.Notification = Badge(c));
            w.ParrentTransform = Grid("WidgetCards", w);
            w.CardInfo = Window<MUICardInfoWindow>("CardInfo", windows.transform);
        });
        Make<MUIDeckManager>("Deck", pages[Panels.Gadgets], d =>
        {
            // Deck slots are copied from the prefab into a grid container.
            d.SlotPrefab = Prefab<MUIDeckSlot>("DeckSlot");
            d.ContentsParrent = Grid("DeckSlots", d);
        });

        // Switching the single root on wakes every menu object at once, with all their fields
        // already set.
        root.SetActive(true);
    }

    // ------------------------------------------------------------------ Game
    public void Game()
    {
        var root = Root("Game");
        Make<EnemyManager>("EnemyManager", root.transform, e =>
        {
            // Three spawn points sit at x = -25, 0 and 25, all at z = 150. The boss spawns a
            // little further out at z = 160, and the run-away points sit at x = -80 and 80.
            e.SpawnPoints = new[] { -25, 0, 25 }.Select(x => Point("Spawn", e, x, 0, 150)).ToArray();
            e.BossSpawnPoint = Point("BossSpawn", e, 0, 0, 160);
            e.RunAwayPoints = new[] { -80, 80 }.Select(x => Point("RunAway", e, x, 0, 150)).ToArray();
            // z of the far zone (rockets open fire), the near zone (gunners' stop, the boss's target)
            // and the base line (runners and bombers): gunners stop AttackZone[1]+10 and rocketeers
            // AttackZone[1]+20 short of the base line, so both stop inside their firing range.
            e.AttackZone = new[] { 45, 20, -5 };
            // Both zone markers start off as children of EnemyManager.
            e.ZoneObject = new[] { Go("Zone0", e, false), Go("Zone1", e, false) };
        });
        Make<EnemyPool>("EnemyPool", root.transform);
        Make<BulletManager>("BulletManager", root.transform);
        Make<EnemyBombDroper>("EnemyBombDroper", root.transform);
        Make<CrateManager>("CrateManager", root.transform, c =>
        {
            c.BaseSpawnTime = 20;
            // The crate prefab comes from GameData. Per Crate's own code, a crate falls at
            // FallSpeed until it reaches height 0.
            c.CratePrefab = GameData.Crate();
        });
        Make<TimeConroler>("TimeConroler", root.transform);
        Make<GameEffectManager>("GameEffectManager", root.transform, g =>
        {
            g.ExplosionDecal = Prefab<GameEffect>("ExplosionDecal");
            g.WaterExplosion = Prefab<GameEffect>("WaterExplosion");
            // The atomic bomb effect is a live child rather than a prefab, switched off until it
            // is used.
            g.AtomicBomb = Make<GameEffect>("AtomicBomb", g);
            g.AtomicBomb.gameObject.SetActive(false);
        });
        // CharacterManager gets an Animator from Add, as its Needs entry lists.
        Make<CharacterManager>("Character", root.transform);

        var canvas = Go("GameCanvas", root.transform);
        Make<UIItemDropedManager>("Drops", canvas.transform, d =>
        {
            d.CurrencyDropItem = Prefab<UIDropItem>("DropItem");
            d.TravelTime = 0.5f;
            d.DistanceDeviationFactor = 0.5f;
        });
        Make<GUIManager>("GUIManager", canvas.transform, g =>
        {
            g.Header = Make<GUIHeader>("Header", g, h =>
            {
                h.CoinCounter = Counter("Coins", h, CurrencyType.Coin);
                h.GemCounter = Counter("Gems", h, CurrencyType.Gem);
                h.HealthNumber.name = "Health";
                // GageGrid receives the layout component, and GageObject is parented into it.
                h.GageGrid.AddComponent<GridLayoutGroup>();
                h.GageObject.transform.SetParent(h.GageGrid.transform, false);   // the grid's first cell
                Rect(h.SheildSlider.gameObject).sizeDelta = new Vector2(300, 30);
            });
            g.EndWindow = Window<GUIEndGameMenu>("EndWindow", g, w =>
            {
                // The end window's rewards are counters; GearText is a counter of the Gem
                // currency.
                w.CoinText = Counter("RewardCoins", w, CurrencyType.Coin);
                w.GearText = Counter("RewardStars", w, CurrencyType.Gem);
                w.ExplainText.name = "Result";
                Make<LanguageText>("VideoLabel", w.VideoButton.transform, l => { l.EnText = "WATCH VIDEO: x2 COINS"; l.FaText = "ویدیو: سکه دو برابر"; });
            });
            // The indicator prefab holds a nested damage-text prefab. Add gives GUIDamageText its
            // Text through the Needs table.
            g.EnemyPointer = Make<GUIEnemyIndicatorManager>("Indicators", g, m => m.PointerPrefab =
                Prefab<GUIEnemyIndicator>("Indicator", i => i.DamageTextPrefab = Prefab<GUIDamageText>("DamageText")));
            g.PerkWindow = Make<GUIPauseWindow>("PerkWindow", g, w =>
            {
                // GUIPauseWindow needs a CanvasGroup, so Fill linked the CanvasGroup field to the
                // component Add placed on the same object rather than to a placeholder.
                Hidden(w.CanvasGroup);
                w.RefilEnergy.AddComponent<Animator>();
                w.EnergyCount.name = "Energy";
                var buttons = Make<GUIPerkManager>("PerkButtons", w);
                // One perk button is made per PerksType name, under the GUIPerkManager object.
                foreach (var perk in Enum.GetNames(typeof(PerksType))) Make<GUIPerkButton>(perk + "Button", buttons);
            });
            g.Target = Make<GUITarget>("Crosshair", g, t =>
            {
                // The crosshair is placed at the screen centre as measured when the scene is
                // built. A 1080x1920 screen, for example, gives (540, 960).
                t.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                t.NormalColor = Color.white; t.OnTargetColor = Color.red; t.OnCrate = Color.yellow;
            });
            g.RewardManger = Make<GUIRewardManager>("Rewards", g, r => r.RewardPrefab =
                Prefab<GUIReward>("Reward", x => Hidden(x.GetComponent<CanvasGroup>())));
            g.PerkSignsManager = Make<GUIPerkAndAbilitySignManager>("PerkSigns", g, s => s.CoolDownPrefab =
                Prefab<GUIPerkAndAbilitySign>("PerkSign", x => Hidden(x.GetComponent<CanvasGroup>())));
            g.LastChnaceWindow = Window<GUILastChance>("LastChance", g, l => l.NumberText.name = "Countdown");
        });
        // MaxRotation of (30, 60) is passed to the touch controller.
        Make<GUIControler>("TouchArea", canvas.transform, c => c.MaxRotation = new Vector2(30, 60));
        Make<GUIEffectManager>("Effects", canvas.transform, m =>
        {
            // Reflection finds every public GUIEffect field and gives each one its own hidden
            // child, named after the field. A newly added GUIEffect field therefore needs no
            // change here.
            foreach (var f in typeof(GUIEffectManager).GetFields().Where(f => f.FieldType == typeof(GUIEffect)))
                f.SetValue(m, Make<GUIEffect>(f.Name, m, x => Hidden(x.GetComponent<CanvasGroup>())));
            // CharacterIncoming is added onto the object of the manager's CharacterIncoming field,
            // and its Character object gets an Animator. GUIBossReached goes onto the BossReach
            // effect the same way.
            Add<CharacterIncoming>(m.CharacterIncoming.gameObject, c => c.Character.AddComponent<Animator>());
            Add<GUIBossReached>(m.BossReach.gameObject);
        });
        Make<GUIStartOverlay>("StartOverlay", canvas.transform);

        Make<GamePlayManager>("GamePlayManager", root.transform, g =>   // last: its Start begins the match
        {
            // The foreground point sits at z = -5, level with the base line, and the background
            // point at z = 200, beyond the spawn points.
            g.ForGroundPos = Point("ForGround", g, 0, 0, -5);
            g.BackGroundPos = Point("BackGround", g, 0, 0, 200);
        });
        root.SetActive(true);
    }

    /// <summary>
    /// Go parents with worldPositionStays false, but the position is then set in world space. The
    /// point therefore lands at exactly (x, y, z) whatever the parent's offset.
    /// </summary>
    static Transform Point(string name, Component parent, float x, float y, float z)
    {
        var t = Go(name, parent).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }
}
