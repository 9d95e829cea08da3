/*
 * Turns single-finger drags into gun aim and switches play between Play and ShowPerks as the
 * finger goes down and up. OnBeingDrag anchors the drag, and OnDrag maps the offset from that
 * anchor to a clamped rotation for GunManager. OnEndDrag stores the offset and, half a second
 * later, reports the release so perks can show. Touch works only while the broadcast state is Play
 * or ShowPerks, and Update shows a state-specific hint after two seconds without touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIControler : MonoBehaviour
{
    public GameObject PlayHint;
    public GameObject PerkHint;

    public Vector2 MaxRotation;

    float mSensivity;
    Coroutine mEndDragCoroutine;
    Vector2 mMinAndMaxDrag;
    bool mGameToucheAvailable;

    //Hint
    float mElapsedTime;
    Coroutine mShowHintCoroutin;

    Vector3 mStartPositon = Vector3.zero;
    Vector3 mLastPosition = Vector3.zero;

    bool mFirstAiming = true;
    bool mHintRequested = true;

    public void OnBeingDrag()
    {
        if (CheckForMove())
        {
            if (mFirstAiming)
            {
                mStartPositon = Input.mousePosition;
                mFirstAiming = false;
            }
            else
            {
                // Later drags subtract the stored offset so aim resumes where it stopped: a last
                // offset of (100,0) and a press at (500,300) give an anchor of (400,300), so
                // OnDrag's first offset is again (100,0).
                mStartPositon = Input.mousePosition - mLastPosition;
            }

            GamePlayManager.Instance.ChangeTouchState(true);

            // Cancels a pending release, so a quick re-touch does not drop into ShowPerks.
            if (mEndDragCoroutine is object)
                StopCoroutine(mEndDragCoroutine);
        }
    }

    public void OnDrag()
    {
        if (mFirstAiming)
            return;

        if (CheckForMove())
        {
            var offSet = Input.mousePosition - mStartPositon;
            // Offsets are clamped to the half-extents set in Start and divided by them, so each
            // ratio lies in -1..1 and scales MaxRotation; vertical drag drives the inverted x
            // angle and horizontal drag the y angle.
            var moveX = Mathf.Clamp(offSet.x * mSensivity, -mMinAndMaxDrag.x, mMinAndMaxDrag.x);
            var moveY = Mathf.Clamp(offSet.y * mSensivity, -mMinAndMaxDrag.y, mMinAndMaxDrag.y);

            var rotation = new Vector3(-(moveY / mMinAndMaxDrag.y) * MaxRotation.x, (moveX / mMinAndMaxDrag.x) * MaxRotation.y, 0);

            GunManager.Instance.ChangeRotation(rotation);

            DontShowHint();
        }
    }

    public void OnEndDrag()
    {
        if (mFirstAiming)
            return;

        if (CheckForMove())
        {
            mLastPosition = Input.mousePosition - mStartPositon;

            mEndDragCoroutine = StartCoroutine(EndingDrag());
        }
    }

    IEnumerator EndingDrag()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        GamePlayManager.Instance.ChangeTouchState(false);
    }

    private void OnGamePlayStateChange(GameState state, GameReward rewrd)
    {
        switch (state)
        {
            case GameState.Play:
            case GameState.ShowPerks:
                mGameToucheAvailable = true;
                break;
            case GameState.Start:
            case GameState.Win:
            case GameState.Loss:
            case GameState.Quit:
                mGameToucheAvailable = false;
                break;
        }
    }

    bool CheckForMove()
    {
        // Mouse input counts as zero touches, so this holds for the mouse and for one finger; a
        // second finger stops aiming.
        return Input.touchCount <= 1 && mGameToucheAvailable;
    }

    private void Start()
    {
        mSensivity = Setting.Instance.Sensitivity;
        // Uses integer division for half the width and a sixth of the height: 1920×1080 gives
        // (960, 180).
        mMinAndMaxDrag = new Vector2(Screen.width / 2, (Screen.height / 3) / 2);
        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;

        DontShowHint();
    }

    private void OnDestroy()
    {
        GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
    }

    public void ShowHint()
    {
        // Because mHintRequested starts true, no timer runs until Start's DontShowHint clears it;
        // after that, the flag stops Update's per-frame calls from restarting the timer.
        if (mHintRequested)
            return;

        mHintRequested = true;
        SetActiveHint(false);
        mElapsedTime = 0;
        mShowHintCoroutin = StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        // Counts scaled frame time, so the two-second wait stalls while the time scale is zero.
        while (mElapsedTime < 2)
        {
            yield return new WaitForEndOfFrame();
            mElapsedTime += Time.deltaTime;
        }

        SetActiveHint(true);
    }

    void DontShowHint()
    {
        if (mShowHintCoroutin is object)
            StopCoroutine(mShowHintCoroutin);

        SetActiveHint(false);

        mElapsedTime = 0;
        mHintRequested = false;
    }

    void SetActiveHint(bool active)
    {
        PlayHint.SetActive(active && GamePlayManager.Instance.CurrentGameState == GameState.Play);
        PerkHint.SetActive(active && GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks);
    }

    private void Update()
    {
        if (mGameToucheAvailable && Input.touchCount < 1)
            ShowHint();

        if (Input.touchCount > 0)
            DontShowHint();
    }
}
