using System;
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    //only one instance for this on the game
    private static AdManager mInstance;
    public static AdManager Instance { get { return mInstance; } }

    
    public YouAppiManager AppiManager;

    //What kind of Video in use curerntly
    private static AdProviders mAdProvider;
    //It changes when the player leaves the app to watch Reward VIdeo
    private static bool mAdPlayed = false;
    // Call this function when request went correct and Player got the reward
    private static Action mRewardedVideoCallBack;
    private static RewardAddType mLastShownType;

    //Player watched a video callback
    public delegate void WathchvideoCallback(string type);
    public static event WathchvideoCallback OnVideoWatched;

    //Video is wanted by game
    public delegate void NeedVideoCallBack(string type);
    public static event NeedVideoCallBack onVideoNeeded;



    private static bool mIsInit = false;
    //is Reward added avalaible for watch or not
    public static bool VideoAvailable(RewardAddType type) { return mAvailableType[type]; }
    public delegate void AddAvailableCallBack(bool available);
    public static event AddAvailableCallBack OnAdAvailable;


    /// <summary>
    /// Marks an ad as playing and stores the callback and type before showing, since the result
    /// comes back later through ShowCallBack.
    /// </summary>
    public static void ShowAdd(RewardAddType type, System.Action callback)
    {
        mAdPlayed = true;
        Loading.Instance.Show();
        mRewardedVideoCallBack = callback;
        mLastShownType = type;
        // The type is marked unavailable by any show, so PrepareAdd must be called again (the
        // reward callback may do so) before the next one.
        ChangeAvailable(type, false);
        switch (mAdProvider)
        {
            case AdProviders.YouAppi:
                Instance.AppiManager.ShowRewarded(type);
                break;
            default:
                // With no real provider the ad counts as watched at once, so the reward is granted
                // inside this call.
                ShowCallBack(new VideoAdInfo(AdProviders.Dummy, true, true));
                break;
        }
    }


    static void ShowCallBack(VideoAdInfo info)
    {
        mAdPlayed = false;
        Loading.Instance.DoNotShow();
        if (info.Completed)
        {
            GetRewatd();
        }
        else
        {
            DialogBox.Show(DialogType.Dialog, "No reward without ad", "شما ویدیو را کامل تماشا نکرده اید پس جایزه اي در کار نیست");
        }
    }

    static void GetRewatd()
    {
        // Throws if ShowAdd was given a null callback.
        mRewardedVideoCallBack.Invoke();

        if (OnVideoWatched != null)
            OnVideoWatched(mLastShownType.ToString());
    }





    public static void PrepareAdd(RewardAddType type)
    {
        // Does nothing before Start has run.
        if (!mIsInit)
            return;
        // An already prepared type is not requested again, and no onVideoNeeded event is raised
        // for it.
        if (VideoAvailable(type))
            return;
        switch (mAdProvider)
        {
            case AdProviders.YouAppi:
                Instance.AppiManager.Prepair(type);
                break;
            default:
                // With no real provider the ad is ready at once.
                ChangeAvailable(type, true);
                break;
        }
        if (onVideoNeeded != null)
            onVideoNeeded(type.ToString());
    }

    public static void ChangeAvailable(RewardAddType type, bool available)
    {
        mAvailableType[type] = available;
        if (OnAdAvailable != null)
            OnAdAvailable(available);
    }





    void OnApplicationFocus(bool focus)
    {
        //If we have wacthed video we go for reward
        if (focus && mAdPlayed)
        {
            switch (mAdProvider)
            {
                case AdProviders.YouAppi:
                    // Returning to the app with an ad pending is taken as the end of a YouAppi ad;
                    // whether the reward is given rests on AppiManager.IsFinished.
                    ShowCallBack(new VideoAdInfo(AdProviders.YouAppi, true, AppiManager.IsFinished));
                    break;
                default:
                    break;
            }
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        if (Application.isEditor)
            mAdProvider = AdProviders.Dummy;
        else
        {
            // Outside Android, and in the editor, the provider stays at its default value.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (MarketManager.Instance.CurrentMarket == Markets.GooglePlay)
                {
                    Instance.AppiManager.Init();
                    mAdProvider = AdProviders.YouAppi;
                }
                else
                {
                    mAdProvider = AdProviders.Dummy;
                }
            }

        }
        mIsInit = true;
    }


   /// <summary>
   /// Only these three types have entries; VideoAvailable throws KeyNotFoundException for any other
   /// type.
   /// </summary>
   static Dictionary<RewardAddType, bool> mAvailableType = new Dictionary<RewardAddType, bool>()
        {
            {RewardAddType.DoubleCoin, false},
            {RewardAddType.FreeGem, false},
            {RewardAddType.LastChance, false}
        };
}
