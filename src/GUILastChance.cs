/*
 * Offers a rewarded video as a last chance. When a video is available, Open shows the window with
 * a five-second countdown; otherwise it runs the given action at once. If the countdown finishes,
 * the action runs and the window closes. Tapping the video button closes the window early and
 * stops the coroutine, so the action is skipped. The ad callback then asks the gameplay manager
 * for a last chance.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUILastChance : UIWindow
{
    float mTime = 5;
    public Text NumberText;
    public Image FillBar;
    float mElapsedTime;
    Coroutine mCountingCoroutine;
    Action mPostAction;
    IEnumerator Counting()
    {
        while (mElapsedTime <= mTime)
        {
            yield return new WaitForEndOfFrame();
            // Unscaled time keeps the countdown moving even when Time.timeScale is zero.
            mElapsedTime += Time.unscaledDeltaTime;
            // For example, 1.6 s elapsed shows 5-2 = 3.
            NumberText.text = ((int)mTime - Mathf.RoundToInt(mElapsedTime)).ToString();
            FillBar.fillAmount = (mTime-mElapsedTime) / mTime;
        }
        mPostAction();
        Close();
    }

    public void Open(Action action)
    {
        mPostAction = action;
        if (AdManager.VideoAvailable(RewardAddType.LastChance))
        {
            OpenWindow();
            mCountingCoroutine = StartCoroutine(Counting());
        }
        else
        {
            action();
        }
    }

    public void ShowVideo_OnClick()
    {
        Close();
        AdManager.ShowAdd(RewardAddType.LastChance,
            () =>
            {
                GamePlayManager.Instance.LastChance();
            });
    }

    void Close()
    {
        if (mCountingCoroutine != null)
        {
            StopCoroutine(mCountingCoroutine);
        }


        CloseWindow();
    }

}
