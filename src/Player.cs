/*
 * Holds the player's wallet, stars, stage and play count, and moves them through spending,
 * crediting, events and saving. Currency lives in a static array indexed by CurrencyType, so every
 * change clones the old value, mutates the slot and then fires the coin or gem event with old and
 * new values. AddCoin, AddGem and the positional AddStars only hand a drop to the UI item manager,
 * while AddCredit and AddStars(int) change the totals. Save and load go through IDataClient with
 * matching string keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour, IDataClient {
    private static Player mInstance;
    
    public delegate void CreditChangeCallBack(Currency prevCredit, Currency newCredit);
    public delegate void StarChangeCallBack(int prevStars, int newStars);
    
    
    public static Currency Coins => mCredits[(int)CurrencyType.Coin];
    public static Currency Gems => mCredits[(int)CurrencyType.Gem];
    public static int Stars {
        get => SecureInt.Encrypt(mStars);
        set => mStars = SecureInt.Decrypt(value);
    }

    public int GamePlayed => mGamePlayed;
    public int StageNumber {
        get => SecureInt.Encrypt(mStageNumber);
        set => mStageNumber = SecureInt.Decrypt(value);
    }
    
    public static Player Instance => mInstance;

    /// <summary>
    /// The slot order None, Coin, Gem must match the integer values of CurrencyType because every
    /// access indexes by (int)type.
    /// </summary>
    public static Currency[] mCredits = { Currency.None, Currency.CoinSack(0), Currency.GemSack(0) };
    private static int mStars = SecureInt.Zero;

    public static event CreditChangeCallBack OnCoinChanged;
    public static event CreditChangeCallBack OnGemChanged;
    public static event StarChangeCallBack OnStarChanged;

    private int mGamePlayed;
    private int mStageNumber;

    private void Awake() {
        mInstance = this;
    }

    public static bool Pay(CurrencyType type, int amount) {
        return Pay(new Currency(type, amount));
    }
    public static bool Pay(CurrencyType type, Number amount) {
        return Pay(new Currency(type, amount));
    }

    /// <summary>
    /// Fails without touching the wallet when the balance does not cover the amount, showing an
    /// alert for coins or gems; on success the slot is reduced and the change event fires.
    /// </summary>
    public static bool Pay(Currency amount) {

        // If this resource doesn't cover this stack, we're done
        if (!mCredits[(int)amount.Type].Covers(amount)) {
            switch (amount.Type) {
                case CurrencyType.None:
                    break;
                case CurrencyType.Coin:
                    Alert.Show("Not Enough Coins", "سکه شما کافی نیست", AlertType.Dialog);
                    break;
                case CurrencyType.Gem:
                    Alert.Show("Not Enough Gem", "الماس شما کافی نیست", AlertType.Dialog);
                    break;
                default:
                    break;
            }

            return false;
        }

        // Create a clone of our wallet and take the bundle out of our wallet
        Currency prevCredit = mCredits[(int)amount.Type].Clone();
        mCredits[(int)amount.Type].Take(amount);

        Instance.ProcessCreditChange(prevCredit, mCredits[(int)amount.Type]);
        return true;
    }

    public static void AddCoin(Currency worth, Vector3 posision) {
        UIItemDropedManager.Instance.DropItem(posision, worth.Coins, RewardType.Coin);
    }

    public static void AddGem(Currency worth, Vector3 position) {
        UIItemDropedManager.Instance.DropItem(position, worth.Gems, RewardType.Gem);
    }

    public static void AddCredit(Currency worth) {
        // Pay the player
        Currency prevCredit = mCredits[(int)worth.Type].Clone();
        mCredits[(int)worth.Type].Add(worth);

        Instance.ProcessCreditChange(prevCredit, mCredits[(int)worth.Type]);
    }

    public static void AddStars(int amount, Vector3 position) {
        UIItemDropedManager.Instance.DropItem(position, amount, RewardType.Star);
    }

    public static void AddStars(int amount) {
        // With 10 stars, adding 5 stores 15 and the event reports (10, 15).
        Stars += amount;
        OnStarChanged?.Invoke(Stars - amount, Stars);
    }

    // Call appropriate callback based on currency type
    public void ProcessCreditChange(Currency prevCredit, Currency newCredit) {
        // Only Coin and Gem have events; any other type throws, and a type with no subscribers is
        // skipped.
        CreditChangeCallBack callback = null;
        if (newCredit.Type == CurrencyType.Coin) {
            callback = Player.OnCoinChanged;
        }
        else if (newCredit.Type == CurrencyType.Gem) {
            callback = Player.OnGemChanged;
        }
        else {
            throw new System.NotImplementedException("[GameManager] Fire event for resource type " + newCredit.Type + " is not implemented");
        }

        if(callback != null)
            callback(prevCredit, newCredit);
    }
    #region DataClient

    /// <summary>
    /// A fresh profile starts with 15 gems, no stars, stage 1 and zero games; coins are left at
    /// their current value.
    /// </summary>
    void IDataClient.LoadDefaults() {
        mCredits[(int)CurrencyType.Gem].Gems = 15;
        Stars = 0;
        StageNumber = 1;

        mGamePlayed = 0;
    }

    /// <summary>
    /// Each key must exist and hold the type cast here, otherwise the dictionary lookup or the cast
    /// throws; coins come back from a serialized string.
    /// </summary>
    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data) {
        mCredits[(int)CurrencyType.Coin].Coins = Number.Deserialize(data["Coins"] as string);
        mCredits[(int)CurrencyType.Gem].Gems = (int)data["Gems"];
        Stars = (int)data["Stars"];
        StageNumber = (int)data["Stage"];

        mGamePlayed = (int)data["GamePlayed"];
    }


    void IDataClient.SaveData(ref Dictionary<string, object> data) {
        data["Coins"] = Number.Serialize(mCredits[(int)CurrencyType.Coin].Coins);
        data["Gems"] = mCredits[(int)CurrencyType.Gem].Gems;
        data["Stars"] = Stars;
        data["Stage"] = StageNumber;
        data["GamePlayed"] = mGamePlayed;

    }

    /// <summary>
    /// Counts one played game per startup call.
    /// </summary>
    void IDataClient.Startup() {
        mGamePlayed++;
    }
    #endregion
}
