/*
 * Describes one day's gift: Count and Type set in the inspector, plus a day number and state that
 * DailyGiftManager.Startup fills in.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyGift
{
    public Int32 Count;
    public RewardType Type;

    private Int32 mDayNumber;
    private GiftState mState;

    public Number CoinAmount
    {
        // Worked out at each read from the current stage, e.g. Count 2 with StageGold 500 gives
        // 1000.
        get { return Count * GameManager.Instance.CurrentStage.StageGold; }
    }

    public Int32 DayNumer
    {
        get { return mDayNumber; }
    }

    public GiftState State
    {
        get { return mState; }
        set { mState = value; }
    }

    public void SetData(GiftState state, Int32 day)
    {
        mState = state;
        mDayNumber = day;
    }
}
