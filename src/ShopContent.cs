/*
 * Describes one gem-priced shop item and performs its purchase. Buy pays in gems, announces the
 * purchase through ShopData, then grants coins scaled by stage gold or a new loot box of the
 * matching rarity. Title builds the display text, and the cost is kept in SecureInt form after
 * SetData.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ShopContent {
    public Sprite Icone; 
    public int Cost; 
    public ShopContentType type;
    public int CoinMultiplier;



    public void Buy() {
        // Nothing is granted or announced when the gem payment fails.
        if (Player.Pay(Currency.GemSack(GetCost()))) {
            // The announcement fires before the reward is granted.
            ShopData.Instance.BuyShopContent(this);

            switch (type) {
                case ShopContentType.Coin:
                    Player.AddCredit(Currency.CoinSack(CoinMultiplier * GameManager.Instance.CurrentStage.StageGold));
                    break;
                case ShopContentType.CommonBox:
                    LootBoxManager.Instance.CreateNew(lootBoxType.Common);
                    break;
                case ShopContentType.RareBox:
                    LootBoxManager.Instance.CreateNew(lootBoxType.Rare);
                    break;
                case ShopContentType.EpicBox:
                    LootBoxManager.Instance.CreateNew(lootBoxType.Epic);
                    break;
                case ShopContentType.LegendryBox:
                    LootBoxManager.Instance.CreateNew(lootBoxType.Legendry);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Coin items show the stage-scaled amount; box names use the enum name in English and fixed
    /// translated text otherwise.
    /// </summary>
    public string Title() {
        switch (type) {
            case ShopContentType.Coin:
                return Currency.CoinSack(GameManager.Instance.CurrentStage.StageGold * CoinMultiplier).Coins.ToString(); 
            case ShopContentType.CommonBox:
                return Setting.Instance.CurrentLanguage == Language.En ? type.ToString() : "جعبه معمولی";
            case ShopContentType.RareBox:
                return Setting.Instance.CurrentLanguage == Language.En ? type.ToString() : "جعبه  کم یاب";
            case ShopContentType.EpicBox:
                return Setting.Instance.CurrentLanguage == Language.En ? type.ToString() : "جعبه نایاب";
            case ShopContentType.LegendryBox:
                return Setting.Instance.CurrentLanguage == Language.En ? type.ToString() : "جعبه افسانه اي";
            default:
                return string.Empty;
        }
    }

    public int GetCost() => SecureInt.Decrypt(Cost);
    /// <summary>
    /// ShopData.Start calls this once per item; GetCost reads Cost back through SecureInt.Decrypt.
    /// </summary>
    public void SetData() => Cost = SecureInt.Encrypt(Cost);
}
