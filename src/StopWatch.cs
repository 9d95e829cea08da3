/*
 * Counts down a titled duration. The constructor registers the watch with StopwatchManager, whose
 * Update feeds elapsed seconds to UpdateProgress. UpdateProgress fires OnProgress each tick and
 * OnFinished once the time runs out. The remaining time is held in SecureFloat form.
 */
using System;
using System.Linq;
using UnityEngine;

public class StopWatch
{
    public delegate void StopWatchCallback(StopWatch watch);
    public event StopWatchCallback OnProgress, OnFinished;

    private string mTitle;
    private float mDuration;
    private float mRemaining;
    public StopWatch(string title, int duration, StopWatchCallback callback, float remaining = -1)
    {
        mDuration = duration;
        // A remaining value of -1 starts from the full duration; any other value resumes from that
        // many seconds.
        RemainingSeconds = remaining == -1 ? duration : remaining;
        mTitle = title;
        OnFinished += callback;

        StopwatchManager.AddWatch(this);
    }

    private float Duration
    {
        get { return SecureFloat.Decrypt(mDuration); }
        set { mDuration = SecureFloat.Encrypt(value); }
    }

    public float RemainingSeconds
    {
        get { return SecureFloat.Decrypt(mRemaining); }
        private set { mRemaining = SecureFloat.Encrypt(value); }
    }

    public string Title { get { return mTitle; } }

    public string RemainingTimeStr
    {
        get { return MathHelper.GetTimeString(RemainingSeconds); }
    }
    internal void UpdateProgress(float passedTime)
    {
        RemainingSeconds = Mathf.Max(RemainingSeconds - passedTime, 0);

        // The watch is unregistered before OnFinished fires, so it gets no further updates. With
        // 0.3 seconds left, a 0.5 second step clamps to 0 and finishes.
        if (RemainingSeconds == 0)
        {
            Cancel();
            FireEvent(OnFinished);
        }
        else
            FireEvent(OnProgress);
    }

    private void FireEvent(StopWatchCallback ev)
    {
        if (ev != null)
            ev(this);//Means im firing event right here.
    }

    public void Cancel()
    {
        StopwatchManager.RemoveWatch(this);
    }

    public override string ToString()
    {
        return mTitle + ": " + RemainingTimeStr;
    }

    public static float TimeDiffInSecs(int prevTicks)
    {
        return (System.Environment.TickCount - prevTicks) * 0.001f;
    }
}
