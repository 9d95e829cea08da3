// The game's enums. Where the code reads a value as a number, indexes with it or persists it,
// the value is stated.

/// <summary>
/// Dummy is 0: off Android and outside the editor AdManager's provider keeps the default.
/// </summary>
public enum AdProviders
{
    Dummy = 0, YouAppi
}

public enum AimingType
{
    Manual, Automatic, LockToTarget, FreeAim, AutomaticAndLock
}

public enum AlertType
{
    Alert, Dialog, Warning
}

/// <summary>
/// none is 0, so an unset inspector field keeps the object where it was placed.
/// </summary>
public enum AlignType
{
    none, Top, Bottom, Left, Right
}

/// <summary>
/// Nothing is 0: the default parameter and an unset inspector field mean no effect.
/// </summary>
public enum AttackEffect
{
    Nothing, Freeze, Poison, Emp, Bash
}

public enum BulletType
{
    MainGun, HitSeek, Induction, Wave, PassedEnemy
}

/// <summary>
/// The value is the character Animator's int parameter "State".
/// </summary>
public enum CharacterState
{
    Rest, Shooting, Perk
}

/// <summary>
/// Indexes Player's credit array: None, coins, gems.
/// </summary>
public enum CurrencyType
{
    None = 0, Coin = 1, Gem = 2
}

public enum DialogType
{
    Dialog, Question
}

/// <summary>
/// The value is balance data (speed, damage, spawn gap, stage budget and shares, star weight),
/// so every regular enemy is at least 1 and at most 5.
/// </summary>
public enum EnemyArmorType
{
    Light = 1, Medium = 2, Heavy = 3, Boss = 4
}

public enum EnemyAttackType
{
    RocketLuncher, Gunner, Demolotion, Bomber, Boss
}

/// <summary>
/// Stage picks one of the first two at random.
/// </summary>
public enum EnemyInitializeType
{
    Normal = 0, Parachute = 1
}

public enum EnemyMovementType
{
    Grounded, Airal
}

public enum EnemyState
{
    Move, Stop, AttackTobase, Killed, Died, BackInPool, RunAway
}

/// <summary>
/// MainManu is 0, so the state before GamePlayManager starts is not a playing one.
/// </summary>
public enum GameState
{
    MainManu, Start, Play, ShowPerks, Win, Loss, Quit
}

/// <summary>
/// Claimed is 0, the state every gift has until one is set Selected.
/// </summary>
public enum GiftState
{
    // Waiting: a later day of the streak, neither claimed nor yet on offer.
    Claimed, Selected, Waiting
}

public enum GiftType
{
    InstaElrobexGift, TelegramElrobexGift, VideoGift
}

/// <summary>
/// Stored as an int under "Quality"; High is 0, the first run, and the game steps down from it.
/// </summary>
public enum GraphicQuality
{
    High, Medium, low
}

/// <summary>
/// Names are save keys.
/// </summary>
public enum GunType
{
    MG, AcidGun, FreezeGun, WaveGun, TeslaTower, BashBoltTower, HandOfCyborg,
    HomingMissleLeft, HomingMissleRight, Sniper, None, MiniGunner, EMPGun
}

/// <summary>
/// Exactly three: the debug panel picks one of 0..2 at random.
/// </summary>
public enum IncomingType
{
    Chitler, AngrySoldier, SpeakSoldier
}

/// <summary>
/// Stored as an int under "Language"; 0 is English.
/// </summary>
public enum Language
{
    En = 0, Fa = 1
}

/// <summary>
/// Indexes LootBoxManager's boxes and icons and is saved as an int.
/// </summary>
public enum lootBoxType
{
    Common = 0, Rare = 1, Epic = 2, Legendry = 3
}

public enum NotificationType
{
    Upgrade, Unlock, ReadyToUnlock
}

/// <summary>
/// The value is the decimal exponent the name is printed for: 1500 shows as "1.5 K".
/// </summary>
public enum NumberPostFix
{
    K = 3, M = 6, B = 9, T = 12
}

/// <summary>
/// Exactly five pages, in strip order; Home is the middle one.
/// </summary>
public enum Panels
{
    Shop, Guns, Home, Perks, Gadgets
}

public enum PerkState
{
    DeActivated = 0, Activated
}

public enum PerksType
{
    AtomeBomb, FireRateBoost, FreezeEnemy, GoldBoost, PowerBoost
}

public enum PurchaseStates
{
    None = 0, Request, Succeses, Failed, Cancelled
}

public enum RewardAddType
{
    DoubleCoin, FreeGem, LastChance
}

/// <summary>
/// 0..7 are the crate rewards.
/// </summary>
public enum RewardType
{
    Coin = 0, Gem, HealthPack, AtomicBomb, CoinMultiplier, FreezeEnemy, FirerateBoost, DamageBoost,
    Star, CommonLoot, RareLoot, EpicLoot, LegendryLoot
}

/// <summary>
/// Names are the scene names.
/// </summary>
public enum Scenes
{
    Login, MainMenu, Game
}

public enum ShopAdState
{
    Available, WaitForNext, NoAd, Unavailable
}

/// <summary>
/// Names are the English shop titles.
/// </summary>
public enum ShopContentType
{
    Coin, CommonBox, RareBox, EpicBox, LegendryBox
}

public enum TerrainType
{
    Land, Water
}

/// <summary>
/// Indexes TutorialManager.TutorialPhasesData; names are save keys.
/// </summary>
public enum TutrialPhase
{
    Welcome, Shooting, GamePlayPerks, UpgradMG
}

/// <summary>
/// 0 is a new player's card; -1 is kept for an empty deck slot.
/// </summary>
public enum WidgetType
{
    AllDamage = 0, Health, CoinMultiplier, Sheild, HealthRegeneration
}
