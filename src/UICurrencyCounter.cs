/*
 * Displays a currency amount that animates toward each new value. With AutoHide, it also fades in
 * on change and back out once AutoHideTime has passed. Change and Count set the target and start
 * Counting only if no count is running. A running count picks up a new target because it reads
 * mLastNumber on every step. Coins show the Number value, while other types show an int, and their
 * final text comes from mLastInt, which only the int overload sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICurrencyCounter : MonoBehaviour
{
    public CurrencyType type;
    public bool AutoHide;
    public float AutoHideTime = 1.0f;
    public Text AmountText;
    public CanvasGroup Canvas;
    Number mCurrentNumber = 0.0;
    Number mLastNumber;
    int mLastInt;
    bool mActived;
    bool mCounting;
    int Counted;
    bool IsShown;
    float mElapsedTime;


    public void Change(int amount, bool counting)
    {
        mLastInt = amount;
        Count(amount, counting);
    }

    public void Change(Number amount, bool counting)
    {
        Count(amount, counting);
    }
    
    public void Count(Number amount, bool counting)
    {
        if (AutoHide)
        {
            mElapsedTime = 0;
            // Resetting the elapsed time extends how long the counter stays visible. A new Unhide
            // starts only if none is showing.
            if (!IsShown)
            {
                StartCoroutine(Unhide());

            }
        }
        mLastNumber = amount;
        // Resetting Counted restarts the 16-step animation for the new target.
        Counted = 0;
        mCounting = counting;
        if (!mActived)
            StartCoroutine(Counting());
    }

    IEnumerator Unhide()
    {
        IsShown = true;
        while (Canvas.alpha < 1)
        {
            mElapsedTime += Time.deltaTime;
            Canvas.alpha += 0.3f;
            yield return new WaitForFixedUpdate();
        }
        while (AutoHideTime > mElapsedTime)
        {
            mElapsedTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        // Clearing IsShown before the fade-out lets a change during the fade start a new Unhide.
        // The old fade loop then stops on its !IsShown check.
        IsShown = false;
        while (Canvas.alpha > 0 && !IsShown)
        {
            Canvas.alpha -= 0.05f;
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator Counting()
    {

        mActived = true;
        if (mCounting)
        {
            while (Counted <= 15)
            {
                if (!ScenesExtensions.IsActive(Scenes.Game))
                {
                    SoundManager.PlayCounting();
                }


                Number step = (mLastNumber - mCurrentNumber) / 20.0;
                Counted += 1;
                mCurrentNumber += step;
                AmountText.text = type == CurrencyType.Coin ? mCurrentNumber.ToString() : ((int)mCurrentNumber).ToString();
                yield return new WaitForSecondsRealtime(0.03f);
            }
        }
        mCurrentNumber = mLastNumber;
        mActived = false;
        AmountText.text = type == CurrencyType.Coin ? mCurrentNumber.ToString() : mLastInt.ToString();
    }

    void Start()
    {
        if (AutoHide)
        {
            // Starts invisible, so the first change fades the counter in.
            Canvas.alpha = 0;
        }
    }
}
