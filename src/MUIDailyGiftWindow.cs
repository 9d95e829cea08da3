/*
 * Runs the daily gift window. Start builds a tile per gift and remembers the one in Selected state
 * as claimable, and a manager event later sets or clears it. Refresh turns that into the claim
 * button's state, the countdown's visibility and the language-specific texts, then refreshes each
 * tile. While the window is enabled, a coroutine counts down to local midnight each second, and it
 * stops when the window is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIDailyGiftWindow : UIWindow
{
    public Text EnTimer;
    public Text FaTimer;

    public MUIDailyGift GiftPrefab;
    public Transform ParentTransform;

    public Button ClaimButton;

    public GameObject TimerObject;

    public GameObject EnDescriptoin;
    public GameObject FaDescription;

    List<MUIDailyGift> mGifts = new List<MUIDailyGift>();

    /// <summary>
    /// Gift that can be claimed now, or null; null disables the claim button and shows the
    /// countdown instead.
    /// </summary>
    DailyGift mCurrentGift;
    Coroutine mTimer;

    bool mInitialized;

    public void Claim_OnClick() {
        // Cleared before claiming, so later refreshes treat nothing as claimable until the manager
        // reports a new gift.
        mCurrentGift = null;
        DailyGiftManager.Instance.Claim(ClaimButton.transform.position);
        mTimer = StartCoroutine(TimerStart());
    }

    private void OnEnable() {
        // On the first activation this runs before Start, so no tiles exist yet; Start refreshes
        // again once they are built.
        Refresh();
        mTimer = StartCoroutine(TimerStart());
    }

    void OnDisable() {
        if (mTimer != null)
            StopCoroutine(mTimer);
    }

    void OnDestroy() {
        if (mInitialized)
            DailyGiftManager.OnDailyGiftAvailabale -= OnDailyGiftAvailable;
    }

    void OnDailyGiftAvailable(bool available) {
        mCurrentGift = available ? DailyGiftManager.Instance.CurrentGift : null;
        Refresh();
    }

    IEnumerator TimerStart() {
        var now = System.DateTime.Now;
        // Seconds left until local midnight: at 23:00:00 this is 86400 - 82800 = 3600.
        int timer = 24 * 60 * 60 - (now.Hour * 3600 + now.Minute * 60 + now.Second);
        while (true)
        {
            // Decrements before showing, so the first value is one second below the computed
            // remainder; past midnight the count starts again from a whole day.
            timer--;
            if (timer < 0)
                timer += 24 * 60 * 60;
            FaTimer.text = "جايزه بعدي : " + MathHelper.GetTimeStringWithoutTicks(timer);
            EnTimer.text = "Next Reward : " + MathHelper.GetTimeStringWithoutTicks(timer);
            yield return new WaitForSeconds(1f);
        }
    }

    void Start() {
        var parrent = ParentTransform.GetComponent<RectTransform>();
        var gridLayOut = ParentTransform.GetComponent<GridLayoutGroup>();
        int count = 0;
        foreach (var gift in DailyGiftManager.Instance.Gifts)
        {
            var newGrift = Instantiate(GiftPrefab, ParentTransform);
            mGifts.Add(newGrift);
            newGrift.SetData(gift);
            count++;
            if (gift.State == GiftState.Selected)
                mCurrentGift = gift;
        }

        // Three tiles per row, counting a partial row: 8 gifts give 2 + 1 = 3 rows, with top and
        // bottom padding added.
        float height = (Mathf.RoundToInt(count / 3) + (count % 3 > 0 ? 1 : 0)) * (gridLayOut.cellSize.y + gridLayOut.spacing.y) + gridLayOut.padding.top + gridLayOut.padding.bottom;
        parrent.sizeDelta = new Vector2(0, height);

        DailyGiftManager.OnDailyGiftAvailabale += OnDailyGiftAvailable;

        Refresh();

        // Marks the subscription above as made, so OnDestroy removes it only then.
        mInitialized = true;
    }

    void Refresh() {
        ClaimButton.interactable = mCurrentGift != null;
        TimerObject.SetActive(mCurrentGift == null);
        // Only the timer text and description of the current language stay visible.
        EnTimer.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaTimer.gameObject.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);

        EnDescriptoin.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaDescription.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);

        foreach (var gift in mGifts)
        {
            gift.Refresh();
        }
    }
}
