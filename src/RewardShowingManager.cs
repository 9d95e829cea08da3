/*
 * Turns reward-related events from purchases, the shop, perks, base healing, gifts and daily gifts
 * into one OnRewardShowCallBack that carries a sprite and an amount. Large values travel as Number
 * and counts as int, with the unused one left at zero. GetRewardImage separately maps each
 * RewardType to its sprite, taking perk and loot box icons from their managers.
 */
using UnityEngine;

public class RewardShowingManager : MonoBehaviour {
    private static RewardShowingManager mInstance;

    public Sprite CoinImage;
    public Sprite GemImage;
    public Sprite StarImage;
    public Sprite BaseRepair;
    public static RewardShowingManager Instance => mInstance;

    public delegate void RewardShowCallBack(Sprite Image, Number NumberAmount, int intAmount = 0);

    public static event RewardShowCallBack OnRewardShowCallBack;

    private void Awake() {
        mInstance = this;
    }

    /// <summary>
    /// Subscribes in Start so that PerkManager.Instance, which is set in its Awake, exists before
    /// its OnCharged event is used.
    /// </summary>
    void Start() {
        IAPManager.OnInAppPurcheseBuy               += OnInAppPurcheseBuy;
        ShopData.OnShopItemPurchesed                += OnShopItemPurchesed;
        PerkManager.Instance.OnCharged              += OnPerkCharged;
        GamePlayManager.OnBaseHealed                += OnBaseHealed;
        GiftManager.OnGiftClaimed                   += OnGiftClaimed;
        ShopData.OnShopVideoClaimed                 += OnShopVideoClaimed;
        DailyGiftManager.OnDailyGiftClaimed         += OnDailyClaimed;
    }

    private void OnShopVideoClaimed(int gemAmount) {
        ShowReward(GemImage, 0, gemAmount);
    }

    /// <summary>
    /// Coins go out as a Number amount, gems and stars as an int count, and other gift types show
    /// nothing.
    /// </summary>
    private void OnDailyClaimed(DailyGift gift) {
        switch (gift.Type) {
            case RewardType.Coin:
                ShowReward(GetRewardImage(gift.Type), gift.CoinAmount);
                break;
            case RewardType.Gem:
                ShowReward(GetRewardImage(gift.Type),0, gift.Count);
                break;
            case RewardType.Star:
                ShowReward(GetRewardImage(gift.Type),0, gift.Count);
                break;
            default:
                break;
        }
    }

    private void OnGiftClaimed(GiftType type, int gemAmount) {
        ShowReward(GemImage, 0, gemAmount);
    }

    /// <summary>
    /// Only coin packs are shown; the amount is recomputed as CoinMultiplier times the current
    /// stage gold, the same sum that ShopContent.Buy credits.
    /// </summary>
    private void OnShopItemPurchesed(ShopContent content) {
        switch (content.type) {
            case ShopContentType.Coin:
                ShowReward(CoinImage, content.CoinMultiplier * GameManager.Instance.CurrentStage.StageGold);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The gem count comes from the purchased item's GetRewardAmount.
    /// </summary>
    private void OnInAppPurcheseBuy(IAP iap) {
        ShowReward(GemImage, 0, iap.GetRewardAmount());
    }

    /// <summary>
    /// Ordinary healing is ignored; only a health pack shows the repair sprite with the heal
    /// amount.
    /// </summary>
    private void OnBaseHealed(Number healAmount, bool IsHealtPack) {
        if(IsHealtPack)
            ShowReward(BaseRepair, healAmount);
    }

    /// <summary>
    /// A charged perk shows its own sprite with a count of one.
    /// </summary>
    private void OnPerkCharged(Perk perk) {
        ShowReward(perk.PerkSprite, 0, 1);
    }

    private void ShowReward(Sprite Image, Number NumberAmount, int intAmount = 0){
        OnRewardShowCallBack?.Invoke(Image,NumberAmount,intAmount);
    }
    /// <summary>
    /// Perk sprites are looked up by type on every call, and any unlisted reward type falls back to
    /// the coin sprite.
    /// </summary>
    public static Sprite GetRewardImage(RewardType type) {
        switch (type) {
            case RewardType.Coin:
                return Instance.CoinImage;
            case RewardType.Gem:
                return Instance.GemImage;
            case RewardType.HealthPack:
                return Instance.BaseRepair;
            case RewardType.AtomicBomb:
                return PerkManager.GetPerk(PerksType.AtomeBomb).PerkSprite;
            case RewardType.CoinMultiplier:
                return PerkManager.GetPerk(PerksType.GoldBoost).PerkSprite;
            case RewardType.FreezeEnemy:
                return PerkManager.GetPerk(PerksType.FreezeEnemy).PerkSprite;
            case RewardType.FirerateBoost:
                return PerkManager.GetPerk(PerksType.FireRateBoost).PerkSprite;
            case RewardType.DamageBoost:
                return PerkManager.GetPerk(PerksType.PowerBoost).PerkSprite;
            case RewardType.Star:
                return Instance.StarImage;
            case RewardType.CommonLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Common);
            case RewardType.RareLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Rare);
            case RewardType.EpicLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Epic);
            case RewardType.LegendryLoot:
                return LootBoxManager.Instance.LootBoxIcon(lootBoxType.Legendry);
            default:
                return Instance.CoinImage;
        }
    }
}
