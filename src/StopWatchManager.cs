/*
 * Ticks every StopWatch in one static list once per frame. The change in Environment.TickCount
 * since the previous frame is converted from milliseconds to seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StopwatchManager : MonoBehaviour
{
    bool mApplicationPaused;    //in case unity pauses ticks count, so this is needed to be accurate.
    private static List<StopWatch> mWatches = new List<StopWatch>();
    private int mLastUpdate = -1;

    public StopwatchManager()
    {
    }

    public void Update()
    {
        // mLastUpdate is left alone while paused, so the first frame after resuming passes the
        // whole paused span and the watches catch up.
        if (mApplicationPaused)
        {
            return;
        }
        //1-Bebine Dar Chand Sanie Gzashte.   2-Be Ezaye Har Time Methodo Seda Bzan.   
        int curTickCount = System.Environment.TickCount;       //Ejaze Gerefte Ke az Comp Bepresim ke Chand Sanie Az Shro Gzashte.
        // -1 marks the first frame, which then passes 0 seconds.
        if (mLastUpdate == -1)
            mLastUpdate = curTickCount;

        //Baraye Etelat Akharin Update
        float passedTime = ((curTickCount - mLastUpdate) * 0.001f);   //int as ms ==> convert to seconds by multi with 0.001f
        mLastUpdate = curTickCount;

        // A watch that finishes removes itself from mWatches, so a copy is walked.
        foreach (StopWatch watch in mWatches.ToArray())
            watch.UpdateProgress(passedTime);
    }

    void OnApplicationPause(bool paused)
    {
        mApplicationPaused = paused;
    }

    internal static void AddWatch(StopWatch watch)
    {
        mWatches.Add(watch);
    }

    internal static void RemoveWatch(StopWatch watch)
    {
        mWatches.Remove(watch);
    }
}
