/*
 * Runs a repeating daily gift cycle over the Gifts array. LoadData or LoadDefaults restore the
 * last claimed day and claim time, then Startup picks today's day, sets each gift's state and
 * chooses the current gift. When the game starts, listeners learn whether a gift is waiting. Claim
 * grants the gift, records the day and time for the next Startup, and clears the current gift.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyGiftManager : MonoBehaviour, IDataClient
{
    private static DailyGiftManager mInstance;

    public DailyGift[] Gifts;

    private Int32 mCurrentDay;
    /// <summary>
    /// Day number of the last claimed gift, 0 when none; saved as LastDay.
    /// </summary>
    private Int32 MCollectedGifts;

    private DateTime mlastTimeClaimed;

    private DailyGift mCurrentGift;

    public delegate void DailyGiftCallBack(Boolean available);
    public static DailyGiftCallBack OnDailyGiftAvailabale;

    public delegate void DailyGiftClaimCallBack(DailyGift gift);
    public static DailyGiftClaimCallBack OnDailyGiftClaimed;


    #region Internal

    public static DailyGiftManager Instance { get { return mInstance; } }

    private void Awake()
    {
        // The singleton is whichever instance woke last.
        mInstance = this;
    }

    public DailyGift CurrentGift { get { return mCurrentGift; } }

    private void Start()
    {
        GameManager.Instance.OnGameStarted += GameStart;
    }

    private void GameStart()
    {
        DailyGiftAvalable(mCurrentGift != null);
    }

    private void DailyGiftAvalable(Boolean availabel)
    {
        if (OnDailyGiftAvailabale != null)
        {
            OnDailyGiftAvailabale(availabel);
        }
    }

    /// <summary>
    /// Rewards the current gift, marks it claimed and records today as the last claim so Startup
    /// can work out the next day; no gift is current again until then.
    /// </summary>
    public void Claim(Vector3 pos)
    {
        // A gift must be current, so this works only after Startup has selected one and before it
        // is claimed.
        Int32 count = mCurrentGift.Count;

        switch (mCurrentGift.Type)
        {
            case RewardType.Coin:
                Player.AddCoin(Currency.CoinSack(mCurrentGift.CoinAmount), pos);
                break;

            case RewardType.Gem:
                Player.AddGem(Currency.GemSack(count), pos);
                break;

            case RewardType.Star:
                Player.AddStars(count, pos);
                break;
            case RewardType.CommonLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Common);
                break;

            case RewardType.RareLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Rare);
                break;

            case RewardType.EpicLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Epic);
                break;

            case RewardType.LegendryLoot:
                LootBoxManager.Instance.CreateNew(lootBoxType.Legendry);
                break;

            default:
                break;
        }

        mCurrentGift.State = GiftState.Claimed;
        MCollectedGifts = mCurrentDay;
        mlastTimeClaimed = DateTime.Now;
        DailyGiftAvalable(false);
        // Listeners run before the field is cleared, so they still receive the claimed gift.
        if (OnDailyGiftClaimed != null)
        {
            OnDailyGiftClaimed(mCurrentGift);
        }
        mCurrentGift = null;
    }

    #endregion


    #region IDataClient interface

    public void LoadDefaults()
    {
        MCollectedGifts = 0;
        mlastTimeClaimed = DateTime.Now;
    }

    public void LoadData(global::System.Version serializationVersion, Dictionary<String, object> data)
    {
        MCollectedGifts = (Int32)data["LastDay"];
        // The claim time is kept as an int epoch value and turned back into local time, so Startup
        // compares local calendar dates.
        mlastTimeClaimed = TimeStamp.FromEpochTime((int)data["LastEpochTime"]).ToLocalTime();
    }

    public void SaveData(ref Dictionary<String, object> data)
    {
        data["LastDay"] = MCollectedGifts;
        data["LastEpochTime"] = TimeStamp.ToEpochTime(mlastTimeClaimed);
    }

    public void Startup()
    {
        // A claim yesterday, or no claim yet, moves to the next day and wraps after 15: last day 3
        // gives 4, last day 15 gives 1.
        if ((DateTime.Now.Date - mlastTimeClaimed.Date).Days == 1 || MCollectedGifts == 0)
        {
            mCurrentDay = MCollectedGifts >= 15 ? 1 : (MCollectedGifts + 1);
        }
        else if ((DateTime.Now.Date - mlastTimeClaimed.Date).Days >= 1)
        {
            // Reached with a gap of two days or more, which restarts the cycle at day 1 with
            // nothing collected.
            mCurrentDay = 1;
            MCollectedGifts = 0;
        }
        else
        {
            // Same day as the last claim: the current day stays the claimed one, so claimedToday
            // below is true.
            mCurrentDay = MCollectedGifts;
        }

        // Earlier days are claimed and the current one selected; a day claimed today stays claimed
        // and leaves no current gift, so nothing is offered until tomorrow.
        Boolean claimedToday = mCurrentDay == MCollectedGifts;
        for (Int32 i = 0; i < Gifts.Length; i++)
        {
            Gifts[i].SetData(i < mCurrentDay - 1 || (claimedToday && i == mCurrentDay - 1) ? GiftState.Claimed
                : i == mCurrentDay - 1 ? GiftState.Selected : GiftState.Waiting, i + 1);
        }
        // Requires Gifts to hold at least mCurrentDay entries, which is 15 for a full cycle.
        mCurrentGift = claimedToday ? null : Gifts[mCurrentDay - 1];
    }
    #endregion
}
