// The game's authored data in its plainest working form: what the designers set in the
// inspector (guns, perks, shop, daily gifts, widgets, tutorials, the map with its enemy prefabs).
using System;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>
/// Every gun comes from one Guns row. Row order is the unlock order, and row 0 becomes MainGun and
/// sits at the centre of the turret. FaDescription reuses the English text.
/// </summary>
static class GameData
{
    // ---- Guns: one row per UnlockOrder entry, MG first. ----
    static readonly (GunType type, double cost, double dps, AimingType aim, BulletType bullet, float rate, float speed, AttackEffect fx, float slow, string en)[] Guns =
    {
        (GunType.MG, 250, 15, AimingType.Manual, BulletType.MainGun, 6, 150, AttackEffect.Nothing, 0, "The main gun. Drag to aim; it fires while the crosshair is on a target."),
        (GunType.AcidGun, 400, 20, AimingType.LockToTarget, BulletType.HitSeek, 2, 60, AttackEffect.Poison, 0, "Homing acid that keeps burning."),
        (GunType.FreezeGun, 1500, 40, AimingType.LockToTarget, BulletType.Induction, 1, 80, AttackEffect.Freeze, 0.5f, "Slows and freezes what it hits."),
        (GunType.Sniper, 5000, 120, AimingType.AutomaticAndLock, BulletType.PassedEnemy, 0.5f, 300, AttackEffect.Nothing, 0, "Slow, heavy shots that pierce."),
    };

    /// <summary>The gun rig under GunManager: a turret (MoveAbleGun) carrying the camera, the aim target and the guns.</summary>
    public static void GunRig(GunManager gm)
    {
        // The camera, the aim target and every gun below get turret.transform as their parent
        // argument, so they all hang off MoveAbleGun.
        var turret = Go("MoveAbleGun", gm);
        turret.transform.localPosition = new Vector3(0, 1.5f, 0);
        gm.MoveAbleGun = turret;
        gm.GunCamera = Make<Camera>("GunCamera", turret.transform);
        gm.GunCamera.transform.localPosition = new Vector3(0, 0, -2);   // looks straight ahead at enemy height
        // The gun camera starts inactive; nothing in this method turns it on.
        gm.GunCamera.gameObject.SetActive(false);
        gm.Target = Go("Target", turret.transform).transform;
        // The target sits 200 ahead, the same distance as the Range of 200 that every gun gets
        // below.
        gm.Target.localPosition = new Vector3(0, 0, 200);
        // UnlockOrder keeps the Guns row order. Each icon is looked up as the type name plus
        // "Icon", e.g. "AcidGunIcon", and FaDescription is just the English text again.
        gm.UnlockOrder = Guns.Select(g => new GunBasicData
        {
            Name = g.type.ToString(), Type = g.type, GunBaseCost = g.cost, GunBaseDPS = g.dps,
            Icon = Sprite(g.type + "Icon"), EnDescription = g.en, FaDescription = g.en,
        }).ToArray();
        // The index drives both the sideways placement and the choice of MainGun, and it rises
        // once per row.
        int i = 0;
        foreach (var g in Guns)
        {
            // Each gun gets its own bullet prefab, named from the type, e.g. "SniperBullet",
            // carrying that row's BulletType.
            var bullet = Prefab<Bullet>(g.type + "Bullet", b => { b.Type = g.bullet; b.HitFXActiveDuration = 0.1f; });
            // Bullets carry a trigger sphere of radius 0.5.
            Trigger(bullet.gameObject, 0.5f);
            var gun = Make<Gun>(g.type.ToString(), turret.transform, x =>
            {
                x.typeOfGun = g.type;
                x.BulletPrfab = bullet;
                // Any effect other than Nothing lasts 3, and only Poison gets an
                // EffectDPSMultiplier of 0.5. For example, the FreezeGun row gives Freeze for 3
                // with SpeedReduction 0.5 and a multiplier of 0.
                x.GunProperty = new GunData
                {
                    AimType = g.aim, BaseFireRate = g.rate, BulletSpeed = g.speed, Range = 200, Accuracy = 1,
                    EffectType = g.fx, EffectDuration = g.fx == AttackEffect.Nothing ? 0 : 3, SpeedReduction = g.slow,
                    EffectDPSMultiplier = g.fx == AttackEffect.Poison ? 0.5f : 0,
                };
            });
            // The guns alternate left and right and move outward, using integer division in (i +
            // 1) / 2. For i=0 x is 0; for i=1 x is -3·1 = -3; for i=2 x is 3·1 = 3; for i=3 x is
            // -3·2 = -6, so the Sniper ends up furthest left.
            gun.transform.localPosition = new Vector3(i == 0 ? 0 : (i % 2 == 1 ? -3 : 3) * ((i + 1) / 2), 0, 0);
            // Every gun's Rifling transform sits 1.5 in front of the gun.
            gun.Rifling.localPosition = new Vector3(0, 0, 1.5f);
            // The post-increment tests i before it rises. Only the first row (MG) becomes MainGun,
            // and i still advances on every pass, which the placement above needs.
            if (i++ == 0) gm.MainGun = gun;
        }
    }

    // ---- Perks, one child each; the child names are their save keys. ----
    public static void Perks(PerkManager pm)
    {
        // The two numbers are the energy needed and the base duration. The atomic bomb needs 3
        // energy and lasts 2, while the fire-rate boost needs 2 and lasts 8.
        Perk(Make<PerkAtomicBomb>("PerkAtomicBomb", pm, p => p.BaseDamage = 10), 3, 2);
        Perk(Make<PerkFireRateBoost>("PerkFireRateBoost", pm, p => p.FireRateBoost = 20), 2, 8);
        // The freeze perk gets no extra setup beyond energy, duration and icon.
        Perk(Make<PerkFreezeEnemy>("PerkFreezeEnemy", pm), 2, 5);
        Perk(Make<PerkGoldBoost>("PerkGoldBoost", pm, p => p.GoldBoostPrecent = 15), 1, 10);
        Perk(Make<PerkPowerBoost>("PerkPowerBoost", pm, p => p.DamageBoostPrecent = 20), 2, 3);
    }

    /// <summary>
    /// The icon is looked up as p.name plus "Icon", e.g. "PerkGoldBoostIcon". Renaming a perk child
    /// therefore changes its icon lookup as well as its save key.
    /// </summary>
    static void Perk(Perk p, int energy, float duration)
    {
        p.EnergyNeed = energy;
        p.BaseDuration = duration;
        p.PerkSprite = Sprite(p.name + "Icon");
    }

    // ---- Shop: three gem packs (store items), coin packs and boxes for gems. ----
    public static void Shop(ShopData s)
    {
        s.VideoForDay = 5;
        s.GemAmountForVideo = 5;
        s.TimeForNextAdd = 30;
        // The three gem packs each carry a price in two currencies and a gem amount. The icon is
        // looked up by the same string as Key.
        s.InAppPurcheses = new[]
        {
            new IAP { Name = "gems_small", Key = "GemsSmall", GemAmount = 100, DollorCost = 0.99f, ToomanCost = 15000, Icone = Sprite("GemsSmall") },
            new IAP { Name = "gems_medium", Key = "GemsMedium", GemAmount = 550, DollorCost = 4.99f, ToomanCost = 70000, Icone = Sprite("GemsMedium") },
            new IAP { Name = "gems_large", Key = "GemsLarge", GemAmount = 1200, DollorCost = 9.99f, ToomanCost = 140000, Icone = Sprite("GemsLarge") },
        };
        // Only the Coin entries set CoinMultiplier. The box entries leave it at its default and
        // differ only by type, cost and icon.
        s.ShopContents = new[]
        {
            new ShopContent { type = ShopContentType.Coin, Cost = 10, CoinMultiplier = 10, Icone = Sprite("CoinPack") },
            new ShopContent { type = ShopContentType.Coin, Cost = 40, CoinMultiplier = 50, Icone = Sprite("CoinChest") },
            new ShopContent { type = ShopContentType.CommonBox, Cost = 20, Icone = Sprite("CommonBox") },
            new ShopContent { type = ShopContentType.RareBox, Cost = 60, Icone = Sprite("RareBox") },
            new ShopContent { type = ShopContentType.EpicBox, Cost = 150, Icone = Sprite("EpicBox") },
            new ShopContent { type = ShopContentType.LegendryBox, Cost = 400, Icone = Sprite("LegendryBox") },
        };
    }

    // ---- Fifteen daily gifts. ----
    public static DailyGift[] DailyGifts() => new (RewardType t, int n)[]
    {
        (RewardType.Coin, 2), (RewardType.Gem, 5), (RewardType.Star, 100), (RewardType.Coin, 3), (RewardType.CommonLoot, 1),
        (RewardType.Gem, 10), (RewardType.Star, 200), (RewardType.Coin, 5), (RewardType.RareLoot, 1), (RewardType.Gem, 15),
        (RewardType.Coin, 8), (RewardType.Star, 300), (RewardType.EpicLoot, 1), (RewardType.Gem, 25), (RewardType.LegendryLoot, 1),
    }.Select(g => new DailyGift { Type = g.t, Count = g.n }).ToArray();

    // ---- Tutorial phases, ordered by TutrialPhase. ----
    public static TutorialPhase[] Tutorials() => new[]
    {
        Phase(TutrialPhase.Welcome, false, "Welcome to the base, commander!", "Press PLAY to start your first stage."),
        Phase(TutrialPhase.Shooting, true, "Drag to aim the main gun.", "It fires while the crosshair is on an enemy."),
        Phase(TutrialPhase.GamePlayPerks, true, "Release to open the perks. Tap one to use it."),
        Phase(TutrialPhase.UpgradMG, false, "You have coins for an upgrade!", "Open the Guns page.", "Upgrade the machine gun.",
            "Back to the base.", "Now play!"),
    }.OrderBy(p => p.Phase).ToArray();

    /// <summary>
    /// Each step string becomes one TutorialData with the same text in EnDialog and FaDialog, so a
    /// phase has as many steps as strings passed: Welcome has 2 and UpgradMG has 5. Tutorials()
    /// then sorts the phases by enum value, so the order they are written in does not matter.
    /// </summary>
    static TutorialPhase Phase(TutrialPhase phase, bool paused, params string[] steps) => new TutorialPhase
    {
        Phase = phase, GamePaused = paused,
        datas = steps.Select(s => new TutorialData { EnDialog = s, FaDialog = s }).ToArray(),
    };

    // ---- The map: ten stages, four enemy kinds and a boss, as prefabs. ----
    public static Map[] Maps()
    {
        // Each enemy kind is built once as a prefab, and every stage shares these same objects.
        var runner = EnemyPrefab<Enemy>("Runner", EnemyAttackType.Demolotion, EnemyArmorType.Light, EnemyMovementType.Grounded);
        var soldier = EnemyPrefab<Enemy>("Soldier", EnemyAttackType.Gunner, EnemyArmorType.Medium, EnemyMovementType.Grounded);
        var bomber = EnemyPrefab<Enemy>("Bomber", EnemyAttackType.Bomber, EnemyArmorType.Light, EnemyMovementType.Airal);
        var rocketeer = EnemyPrefab<Enemy>("Rocketeer", EnemyAttackType.RocketLuncher, EnemyArmorType.Heavy, EnemyMovementType.Grounded);
        var boss = EnemyPrefab<Boss>("Boss", EnemyAttackType.Boss, EnemyArmorType.Boss, EnemyMovementType.Grounded);
        // The boss spawns the runner prefab, at a SpawnRate of 0.3, from a SpawnTransform 3 units
        // ahead of it.
        boss.SpawnEnemy = runner;
        boss.SpawnRate = 0.3f;
        boss.SpawnTransform.localPosition = new Vector3(0, 0, 3);
        // The single background is "Desert": land terrain with gray fog at density 0.005.
        var background = Prefab<BackGround>("Desert", b => { b.Terrain = TerrainType.Land; b.FogColor = Color.gray; b.FogDencity = 0.005f; });
        // The foreground is a bare prefab; no components are added to it here.
        var foreground = GameObject.CreatePrefab("Bunker");
        // The pools grow cumulatively: each one is the previous pool plus one new kind.
        Enemy[][] kinds = { new[] { runner }, new[] { runner, soldier }, new[] { runner, soldier, bomber }, new[] { runner, soldier, bomber, rocketeer } };
        return new[]
        {
            new Map
            {
                // Stage n picks a pool. Stage 1 gets index 0 (runners), stage 2 gets 1, stages 3–5
                // get 2 (n < 6), and stages 6–10 get all four kinds. For example, n=5 fails the
                // first two tests, passes n < 6 and gets runner, soldier and bomber.
                Boss = boss, BackGround = background, ForGround = foreground,
                StagesData = Enumerable.Range(1, 10).Select(n => new StageInfo { AvailableEnemy = kinds[n == 1 ? 0 : n == 2 ? 1 : n < 6 ? 2 : 3] }).ToArray(),
            },
        };
    }

    /// <summary>
    /// Builds one enemy prefab. The steps are: a tagged root with a box collider, then the T
    /// component with its types, a destroy effect, a parachute for ground units, and a gun only
    /// when IsShooter says so.
    /// </summary>
    static T EnemyPrefab<T>(string name, EnemyAttackType attack, EnemyArmorType armor, EnemyMovementType move) where T : Enemy
    {
        var root = GameObject.CreatePrefab(name);
        // Every enemy root, the boss included, carries the tag "Enemy".
        root.tag = "Enemy";
        var box = root.AddComponent<BoxCollider>();
        box.size = new Vector3(3, 3, 3);
        // With its centre raised 1.5, the 3-unit box spans from the root's height 0 up to 3
        // instead of reaching below it.
        box.center = new Vector3(0, 1.5f, 0);
        var e = Add<T>(root, x => { x.AttackType = attack; x.ArmorType = armor; x.MovementType = move; x.RotateForFall = 10; });
        e.DestroyEffect = Make<GameEffect>("DestroyEffect", e);
        // Only grounded enemies get a parachute, and it starts inactive. The airborne bomber gets
        // none.
        if (move == EnemyMovementType.Grounded)
            Make<Parachute>("Parachute", e).gameObject.SetActive(false);
        // The rocket launcher's shots fly at 30; every other shooter's fly at 60.
        if (e.IsShooter())
            EnemyGunOn(e, attack == EnemyAttackType.RocketLuncher ? 30 : 60);
        return e;
    }

    static void EnemyGunOn(Enemy e, float bulletSpeed)
    {
        // The shot prefab is named after the enemy, e.g. "SoldierShot". It is tagged "EnemyRocket"
        // for every shooter, not only the rocketeer.
        var shot = Prefab<EnemyBullet>(e.name + "Shot", b => b.Speed = bulletSpeed);
        shot.gameObject.tag = "EnemyRocket";
        Trigger(shot.gameObject, 1);
        Make<EnemyGun>("Gun", e, g =>
        {
            g.BulletPrefab = shot;
            // Slower bullets mean a longer interval. Speed 30 gives 5 and speed 60 gives 3, so the
            // rocketeer fires every 5 and other shooters every 3.
            g.ShootInterval = bulletSpeed < 50 ? 5 : 3;
            g.Muzzle.localPosition = new Vector3(0, 2, 1.5f);
        });
    }

    /// <summary>The supply crate prefab: a trigger tagged "Crate".</summary>
    public static Crate Crate()
    {
        var crate = Prefab<Crate>("Crate");
        crate.gameObject.tag = "Crate";
        // The crate's trigger sphere has radius 1.5, three times a bullet's.
        Trigger(crate.gameObject, 1.5f);
        return crate;
    }

    // ---- The five widget cards, each with its Widget under WidgetManager. ----
    public static void Widgets(WidgetManager wm)
    {
        // The card order in this list is fixed here. All five Widget components are made under wm.
        wm.WidgetsData = new System.Collections.Generic.List<WidgetData>
        {
            Widget<HandOfPower>(wm, WidgetType.AllDamage, "Hand of Power", "More damage for every gun."),
            Widget<HealthBoost>(wm, WidgetType.Health, "Health Boost", "More health for the base."),
            Widget<CoinMultiplier>(wm, WidgetType.CoinMultiplier, "Coin Multiplier", "More coins from every stage."),
            Widget<SheildWidget>(wm, WidgetType.Sheild, "Shield", "Shields that each stop one hit."),
            Widget<HealthRegenration>(wm, WidgetType.HealthRegeneration, "Regeneration", "The base repairs itself."),
        };
    }

    static WidgetData Widget<T>(WidgetManager wm, WidgetType type, string name, string en) where T : Widget => new WidgetData
    {
        // The card image is the WidgetType name plus "Card", e.g. "HealthCard". Every widget caps
        // at level 10, the Farsi text reuses the English, and the component is named after its
        // class, e.g. "HandOfPower".
        Name = name, Type = type, Image = Sprite(type + "Card"), EnDescription = en, FaDescription = en, MaxLevel = 10,
        WidgetOfData = Make<T>(typeof(T).Name, wm),
    };

    /// <summary>A trigger sphere, as bullets and pickups carry.</summary>
    public static void Trigger(GameObject go, float radius)
    {
        // Each call adds a new SphereCollider, so calling this twice on one object leaves two
        // colliders.
        var c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
    }
}
