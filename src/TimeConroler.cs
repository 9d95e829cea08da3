/*
 * Sets Unity's global Time.timeScale as the product of a base scale, driven by game-play state
 * changes, and a static bonus that any code can set. UpdateTimeScale writes that product, so
 * either factor at 0 freezes time. Loss or Quit freezes time at once, Win freezes it after 2 real
 * seconds, and any other state restores the base scale to 1. OnDestroy unsubscribes and resets
 * timeScale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeConroler : MonoBehaviour
{
    static float mTimeScale = 1;
    static float mBonusTimeScale = 1;
    public float ScalingTimeInPause = 0.1f;

    static float mTimeScaleWithBonus
    {
        get
        {
            // For example, a base of 1 with a bonus of 4 gives 4, while a bonus of 0 from a paused
            // tutorial gives 0 whatever the base is.
            return mTimeScale * mBonusTimeScale;
        }
    }
    // Use this for initialization
    void Start()
    {
        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
    }

    private void OnGamePlayStateChange(GameState state, GameReward rewrd)
    {
        if (state == GameState.Loss || state == GameState.Quit)
        {
            ChangeTimeScale(0, 0);
            return;
        }
        if (state == GameState.Win)
        {
            ChangeTimeScale(0f,2);
            return;
        }
        ChangeTimeScale(1);
    }

    IEnumerator ChangeingTime(float scale, int waitTime)
    {
        // A realtime wait is used so the delay still ends if the current time scale is 0.
        yield return new WaitForSecondsRealtime(waitTime);
        mTimeScale = scale;
        UpdateTimeScale();
    }

    void ChangeTimeScale(float scale, int waitTime = 0)
    {
        if (waitTime > 0)
        {
            StartCoroutine(ChangeingTime(scale, waitTime));
        }
        else
        {
            mTimeScale = scale;
            UpdateTimeScale();
        }
    }

    public static void ChangeTimeScaleBonus(float bonus)
    {
        mBonusTimeScale = bonus;
        UpdateTimeScale();
    }
    public static void UpdateTimeScale()
    {
        Time.timeScale = mTimeScaleWithBonus;
    }

    private void OnDestroy()
    {
        GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
        Time.timeScale = 1.0f;
    }
}
