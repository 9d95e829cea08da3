/*
 * Holds the shop's item lists and runs the rewarded-video gem offer, where a daily cap, a cooldown
 * between claims and ad availability together decide the ad state. A claim adds gems through a
 * drop and fires an event. The claim count and last claim time are saved, and Startup clears the
 * count on a new calendar day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopData : MonoBehaviour, IDataClient {
    
    public delegate void ShopContentBuyCallBack(ShopContent content);
    public delegate void ShopVideoCallBack(int gemAmount);


    public int VideoForDay = 5;
    public int GemAmountForVideo = 5;
    public float TimeForNextAdd = 30;

    public static event ShopContentBuyCallBack  OnShopItemPurchesed;
    public static event ShopVideoCallBack OnShopVideoClaimed;

    public IAP[] InAppPurcheses;
    public ShopContent[] ShopContents;
    
    private int mAdShown;
    private DateTime mlastTimeClaimed;
    private DateTime mLastTimeUse;
    private ShopAdState mAdState;
    private static ShopData mInstance;

    public ShopAdState AdState => mAdState;
    public static ShopData Instance => mInstance;

    private void Awake() {
        mInstance = this;
    }

    public void BuyShopContent(ShopContent content) {
        OnShopItemPurchesed?.Invoke(content);
    }
   

    /// <summary>
    /// Each IAP and shop item converts its data once here, before purchases read it.
    /// </summary>
    void Start() {
        foreach (var item in InAppPurcheses) {
            item.SetData();
        }
        foreach(var item in ShopContents) {
            item.SetData();
        }
    }

    public void ClaimAdReward() {
        mAdShown++;
        // mLastTimeUse drives the cooldown but is not saved, so after a restart it is the default
        // DateTime and no cooldown remains.
        mLastTimeUse = DateTime.Now;
        mlastTimeClaimed = mLastTimeUse;

        Player.AddGem(Currency.GemSack(GemAmountForVideo), transform.position);
        OnShopVideoClaimed?.Invoke(GemAmountForVideo);
    }

    /// <summary>
    /// With TimeForNextAdd at 30 and 12 seconds since the last claim, 18 remain; past the cooldown
    /// the result clamps to 0.
    /// </summary>
    public float RemainingTimeForNext() => Math.Max((float)(TimeForNextAdd - (DateTime.Now - mLastTimeUse).TotalSeconds), 0);

    public IAP IapWithKey(string key) => InAppPurcheses.FirstOrDefault(x => x.Key == key);

    public ShopAdState CheckAdReward() {
        // Allows ads while fewer than VideoForDay have been shown today.
        if (mAdShown < VideoForDay) {
            // The cooldown is checked before ad availability, so a waiting state hides whether a
            // video is ready.
            if (RemainingTimeForNext() > 0)
                mAdState = ShopAdState.WaitForNext;
            else if (AdManager.VideoAvailable(RewardAddType.FreeGem))
                mAdState = ShopAdState.Available;
            else
                mAdState = ShopAdState.NoAd;

        }
        else {
            // Over the daily limit until the count resets on a later day than the last claim.
            mAdState = ShopAdState.Unavailable;
        }
        return AdState;
    }

    void IDataClient.LoadDefaults() {
        mAdShown = 0;
        mlastTimeClaimed = DateTime.Now;
    }

    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data) {
        mAdShown = (int)data["AddShown"];
        mlastTimeClaimed = TimeStamp.FromEpochTime((int)data["LastEpochTime"]).ToLocalTime();
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data) {
        data["AddShown"] = mAdShown;
        data["LastEpochTime"] = TimeStamp.ToEpochTime(mlastTimeClaimed);
    }

    /// <summary>
    /// Resets the daily ad count when the calendar day has changed since the last claim.
    /// </summary>
    void IDataClient.Startup() {
        // Compares dates only, so a claim at 23:50 followed by a startup at 00:10 the next day
        // already resets the count.
        if ((DateTime.Now.Date - mlastTimeClaimed.Date).TotalDays >= 1)
            mAdShown = 0;
    }
}
