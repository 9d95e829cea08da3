/*
 * Forwards gameplay, shop, ad and purchase events from other managers to the analytics libraries.
 * Start subscribes a handler to each static or singleton event. GameAnalytics is initialized on
 * every platform, while Flurry and AppsFlyer sessions are started only on Android. Most handlers
 * build an event name string and send it both as a GameAnalytics design event and as an Adjust
 * event, so the two report the same names. Some handlers also add progression, resource or
 * business events, and in-app purchases are also sent to AppsFlyer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;

public class AnalyticsManager : MonoBehaviour {

    /// <summary>
    /// AppsFlyer developer key, passed in Start both as the AppsFlyer key and to init.
    /// </summary>
    private string mAppFlyerDevKey = "YOUR_APPSFLYER_DEV_KEY";

    /// <summary>
    /// PerkManager.Instance and GameManager.Instance must already be set when this runs, because
    /// their events are reached through those singletons.
    /// </summary>
    void Start() {
        GameAnalytics.Initialize();
        IAPManager.OnIapRequested += OnIapRequested;
        IAPManager.OnInAppPurcheseBuy += OnInAppPurcheseBuy;
        Player.OnGemChanged += Player_OnGemChanged;


        PerkManager.Instance.OnActivated += OnActivated;
        PerkManager.Instance.OnCharged += OnCharged;
        PerkManager.Instance.OnUpgraded += OnUpgraded;
        GameManager.Instance.OnStageChanged += OnStageChanged;
        GameManager.OnScensChanged += OnScensChanged;

        ShopData.OnShopItemPurchesed += OnShopItemPurchesed;
        AdManager.OnVideoWatched += OnVideoWatched;
        AdManager.onVideoNeeded += onVideoNeeded;
        GiftManager.OnGiftClaimed += OnGiftClaimed;
        EnergyManager.OnEnergyRefilled += OnEnergyRefilled;
        GunManager.OnGunUpgrade += OnGunUpgrade;
        TutorialManager.OnTutorialFinished += OnTutorialFinished;
        if (Application.platform == RuntimePlatform.Android) {
            Analytics.MonoSingleton<Analytics.Flurry>.Instance.StartSession(
                "YOUR_FLURRY_API_KEY");
            Analytics.FlurryAndroid.SetLogEnabled(true);
            AppsFlyer.setAppsFlyerKey(mAppFlyerDevKey);
            AppsFlyer.setAppID(Application.identifier);
            AppsFlyer.init(mAppFlyerDevKey);
        }
	}

    private void OnTutorialFinished(TutrialPhase phase) {
        // The event name is the phase's enum name followed by "_Finished", so each tutorial phase
        // is reported as its own event.
        GameAnalytics.NewDesignEvent(phase.ToString() + "_Finished");
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(phase.ToString() + "_Finished"));
    }

    private void OnUpgraded(Perk perk) {
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(perk.Type.ToString() + "_Upgrade"));
        GameAnalytics.NewDesignEvent(perk.Type.ToString() + "_Upgrade");

    }

    private void OnGunUpgrade(Gun gun) {
        GameAnalytics.NewDesignEvent(gun.typeOfGun.Name() + "_Upgrade");
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(gun.typeOfGun.Name() + "_Upgrade"));
    }

    private void OnEnergyRefilled() {
        GameAnalytics.NewDesignEvent("Energy_Refill");
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Energy_Refill"));
    }

    /// <summary>
    /// The purchase state is appended by its enum name, so each state becomes its own "IAP_" event.
    /// </summary>
    private void OnIapRequested(PurchaseStates stat) {
        GameAnalytics.NewDesignEvent("IAP_" + stat);
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("IAP_" + stat));
    }

    /// <summary>
    /// Only one gift type is reported, and the gem amount is ignored; any other gift type sends
    /// nothing.
    /// </summary>
    private void OnGiftClaimed(GiftType type, int gemAmount) {
        if (type == GiftType.InstaElrobexGift) {
            GameAnalytics.NewDesignEvent("Instagram_Follow");
            com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Instagram_Follow"));
        }
    }

    private void onVideoNeeded(string type) {
        GameAnalytics.NewDesignEvent(type + "_Prepare");
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(type + "_Prepare"));
    }
    /// <summary>
    /// Public static entry point that lets other code send any custom name to both GameAnalytics
    /// and Adjust.
    /// </summary>
    public static void SetDesignEvent(string name) {
        GameAnalytics.NewDesignEvent(name);
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(name));
    }
    private void OnVideoWatched(string type) {
        // Every watched video also records a fixed business event of 150 in IRR, whatever the
        // video type is.
        GameAnalytics.NewBusinessEvent("IRR", 150, "VideoWath", "Loot_Box", "1");
        GameAnalytics.NewDesignEvent(type + "_Show");
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(type + "_Show"));
    }

    /// <summary>
    /// Coin packs are named by their multiplier, so a CoinMultiplier of 2 gives "Coin_2x_Buy". The
    /// four box types use their enum name plus "_Buy", and any other content type sends nothing.
    /// </summary>
    private void OnShopItemPurchesed(ShopContent content) {
        switch (content.type) {
            case ShopContentType.Coin:
                GameAnalytics.NewDesignEvent("Coin_" + content.CoinMultiplier + "x_Buy");
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Coin_" + content.CoinMultiplier + "x_Buy"));
                break;

            case ShopContentType.CommonBox:
            case ShopContentType.RareBox:
            case ShopContentType.EpicBox:
            case ShopContentType.LegendryBox:
                GameAnalytics.NewDesignEvent(content.type.ToString() + "_Buy");
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(content.type.ToString() + "_Buy"));
                break;
            
            default:
                break;
        }

    }

    /// <summary>
    /// Only the Game, MainMenu and Login scenes are reported. Entering Game also opens a
    /// GameAnalytics progression for the player's current stage (stage 3 gives "Stage 3"), which
    /// OnStageChanged later marks complete.
    /// </summary>
    private void OnScensChanged(Scenes scenes) {
        switch (scenes) {
            case Scenes.Game:
                GameAnalytics.NewDesignEvent("Battle_Start");
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Battle_Start"));
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start,"Stage " + Player.Instance.StageNumber.ToString());
                break;
            case Scenes.MainMenu:
                GameAnalytics.NewDesignEvent("MainMenu_Start");
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("MainMenu_Start"));
                break;
            case Scenes.Login:
                GameAnalytics.NewDesignEvent("Login_Start");
                com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Login_Start"));
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// A new stage number is read as the previous stage being won: moving to stage 5 completes
    /// "Stage 4" and sends Battle_Won. Stage 1 is skipped because there is no stage 0 to complete.
    /// </summary>
    private void OnStageChanged(int currentSelected) {
        if (currentSelected != 1) {
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Stage " + (currentSelected - 1).ToString());
            GameAnalytics.NewDesignEvent("Battle_Won");
            com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent("Battle_Won"));
        }
    }

    private void OnCharged(Perk perk) {
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(perk.Type.ToString() + "_Charge"));
        GameAnalytics.NewDesignEvent(perk.Type.ToString() + "_Charge");
    }

    private void OnActivated(Perk perk) {
        com.adjust.sdk.Adjust.trackEvent(new com.adjust.sdk.AdjustEvent(perk.Type.ToString() + "_Used"));

        GameAnalytics.NewDesignEvent(perk.Type.ToString() + "_Used");
    }

    /// <summary>
    /// Records each gem change as a resource flow: Source when newCredit.Covers(prevCredit) is
    /// true, otherwise Sink.
    /// </summary>
    private void Player_OnGemChanged(Currency prevCredit, Currency newCredit) {
        GAResourceFlowType type = newCredit.Covers(prevCredit) ? GAResourceFlowType.Source : GAResourceFlowType.Sink;
        // Multiplying by the sign gives the absolute difference: going from 30 to 10 gems gives
        // -20 times -1, which is 20. Mathf.Sign returns 1 for zero, so an unchanged gem count
        // sends 0.
        int amount = (newCredit.Gems - prevCredit.Gems) * (int)Mathf.Sign(newCredit.Gems - prevCredit.Gems);
        GameAnalytics.NewResourceEvent(type,"Gem",amount,"Gem", "Gem");
    }

    /// <summary>
    /// A purchase is reported in three ways. AppsFlyer gets a purchase event with the USD cost from
    /// iap.Cost(). GameAnalytics and Adjust each get revenue of ten times the reward amount in IRR.
    /// AppsFlyer then gets a level-achieved event carrying the pack key and the same USD cost.
    /// </summary>
    private void OnInAppPurcheseBuy(IAP iap) {

        var eventValues = new Dictionary<string, string>();
        eventValues.Add("af_currency", "USD");
        eventValues.Add("af_revenue", iap.Cost().ToString());
        eventValues.Add("af_quantity", "1");
        AppsFlyer.trackRichEvent("af_purchase", eventValues);

        GameAnalytics.NewBusinessEvent("IRR", iap.GetRewardAmount() * 10, "GemPack", iap.Key, iap.DollorCost.ToString());
        com.adjust.sdk.AdjustEvent ev = new com.adjust.sdk.AdjustEvent("GemPack");
        ev.setRevenue(iap.GetRewardAmount()*10,"IRR");
        com.adjust.sdk.Adjust.trackEvent(ev);

        const string AF_LEVEL_ACHIEVED = "af_level_achieved";

        var levelEventValues = new Dictionary<string, string>();
        levelEventValues.Add("af_content_id", iap.Key.ToString());
        levelEventValues.Add("af_content_type", "Gem");
        levelEventValues.Add("af_revenue", iap.Cost().ToString());
        levelEventValues.Add("af_currency", "USD");
        AppsFlyer.trackRichEvent(AF_LEVEL_ACHIEVED, levelEventValues);
    }

}
