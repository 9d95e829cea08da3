/*
 * Shows one tutorial step as an animated overlay with English and Farsi dialog, of which only the
 * current language's text is visible. SetData configures the step and starts Showing, which blinks
 * MouseObject once per word and then sets mSkipReady; clicks before that are ignored. A click on
 * the overlay, or on the highlight (which first runs the step's action), calls Skip, which hides
 * the overlay and tells TutorialManager to advance. TutorialData holds one step, and TutorialPhase
 * walks a phase's steps in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    public Text EnText;
    public Text FaText;
    public GameObject SkipOverLay;
    public Animation AnimationControler;
    public GameObject PauseObject;
    public GameObject MouseObject;
    System.Action mAction;
    bool mSkipReady;
    TutorialData mData;

    public void Skip()
    {
        gameObject.SetActive(false);
        PauseObject.SetActive(false);
        MouseObject.SetActive(false);
        TutorialManager.Instance.TutorialPassed();
    }

    public void On_Click()
    {
        if (!mSkipReady)
        {
            return;
        }
        Skip();
    }

    public void SetData(TutorialData data, bool paused)
    {
        PauseObject.SetActive(paused);
        mSkipReady = false;
        mData = data;
        // With no action, the skip overlay is shown so a plain click advances. With an action, the
        // overlay is hidden so the highlight must be clicked.
        if (data.Functonality == null)
        {
            SkipOverLay.SetActive(true);
        }   
        else
        {
            SkipOverLay.SetActive(false);
            mAction = data.Functonality;
        }
        EnText.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaText.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
        gameObject.SetActive(true);
        AnimationControler.clip = data.animationClip;
        AnimationControler.Play();
        StartCoroutine(Showing());
    }
    IEnumerator Showing()
    {
        EnText.text = mData.EnDialog;
        FaText.text = mData.FaDialog;
        string dialog = Setting.Instance.CurrentLanguage == Language.En ? mData.EnDialog : mData.FaDialog;
        // Split() with no arguments splits on whitespace. A five-word dialog gives five toggles
        // over about 0.5 s, then 0.5 s more before clicks count. All waits are realtime, so they
        // run even when time is paused.
        foreach (var word in dialog.Split())
        {
            yield return new WaitForSecondsRealtime(0.1f);
            MouseObject.SetActive(!MouseObject.activeSelf);
        }
        MouseObject.SetActive(false);
        yield return new WaitForSecondsRealtime(0.5f);
        mSkipReady = true;
    }

    public void HighLight_OnClick()
    {
        if (!mSkipReady)
        {
            return;
        }
        // The step's action runs before Skip, so its effect happens before TutorialManager
        // releases the next step.
        mAction();
        Skip();
    }
}

[System.Serializable]
public class TutorialData
{
    public string EnDialog;
    public string FaDialog;
    public AnimationClip animationClip;
    public System.Action Functonality;
    public TutrialPhase Phase { get; set; }
    public int Index { get; set; }

    public TutorialData SetData(int index, TutrialPhase phase)
    {
        Index = index;
        Phase = phase;
        // Replaces any serialized action with the one TutorialsAction returns for this phase and
        // index. The value is null when that pair has no action.
        Functonality = TutorialsAction.ReturnMyAction(Phase, Index);
        return this;
    }
}
[System.Serializable]
public class TutorialPhase
{
    public TutrialPhase Phase;
    public bool GamePaused;
    public TutorialData[] datas;
    bool mStarted;
    bool mFinished;
    public bool Finished
    {
        get
        {
            return mFinished;
        }
    }
    /// <summary>
    /// Stays -1 until StartPhase sets it to the first step.
    /// </summary>
    int mCurrentStep = -1;
    public TutorialPhase StartPhase()
    {
        // Starting an already started phase does nothing, so a repeated trigger does not restart
        // it.
        if (mStarted)
        {
            return this;
        }
        mStarted = true;
        mCurrentStep = 0;
        if (GamePaused)
        {
            // Pauses by setting the bonus factor to 0. Finish restores it to 1.
            TimeConroler.ChangeTimeScaleBonus(0);
        }
        ReleseTutorial();
        return this;
    }



    public void ReleseTutorial()
    {
        TutorialManager.Instance.StartAToturial(datas[mCurrentStep].SetData(mCurrentStep,Phase), GamePaused);
    }

    public void CheckForNext()
    {
        // For example, with three steps, calling this on step 2 sees 3 <= 3, so it finishes the
        // phase and notifies the manager. On earlier steps it releases the next step instead.
        if (datas.Length <= mCurrentStep + 1)
        {
            Finish();
            TutorialManager.Instance.PhaseFinished();
            return;
        }
        mCurrentStep += 1;
        ReleseTutorial();

    }

    public void SetPhaseFinish(bool finish)
    {
        mFinished = finish;
    }
    public void Finish()
    {
        if (GamePaused)
        {
            TimeConroler.ChangeTimeScaleBonus(1f);
        }
        SetPhaseFinish(true);
    }
}
