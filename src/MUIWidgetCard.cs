/*
 * Shows one WidgetData as a card. SetData stores the data, sets the icon, hides the notification
 * and resets mFirstTime, then calls RefreshData. RefreshData fills the level text, the overlay,
 * the card count and the slider. Info_OnClick passes the data on to the card window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MUIWidgetCard : MonoBehaviour {

    public Image CardIcon;
    public Text LevelText;
    public Slider CardSlider;
    public Text CardClaimedText;
    public GameObject DisableObject;
    public UINotification Notification;

    private WidgetData mData;
    private bool mFirstTime = true;

    public WidgetData Data
    {
        get { return mData; }
    }

    public void SetData(WidgetData data)
    {
        mData = data;
        CardIcon.sprite = Data.Image;

        this.Notification.DontShow();

        this.mFirstTime = true;
        RefreshData(data);
    }

    public void RefreshData(WidgetData data)
    {
        // SetData counts as a first time, so only a later change of this card's data shows the
        // unlock notice.
        if(data == Data && !this.mFirstTime)
        {
            this.Notification.Show(NotificationType.Unlock);
        }

        this.mFirstTime = false;

		string maxLevel = Setting.Instance.CurrentLanguage == Language.En ? "Max" : "نهایت";

		// The level label is left empty when the level is 0 or below, and the same condition turns
		// on DisableObject.
		LevelText.text = Data.Level > 0 ? (Setting.Instance.CurrentLanguage == Language.En ? "LVL ":"سطح ") +Data.Level.ToString() : string.Empty;

        DisableObject.SetActive(Data.Level <= 0);

        CardClaimedText.text = Data.isMaxLevel ? maxLevel : Data.RemainingCard().ToString()+"/"+Data.CardForNextLevel().ToString();

        // At max level the slider is full; otherwise, for example, 3 remaining of 10 needed gives
        // 0.3.
        CardSlider.value = Data.isMaxLevel ? 1f : (float)Data.RemainingCard() / Data.CardForNextLevel();
    }

    public void Info_OnClick()
    {
        MUICardWindow.OpenInfo(Data);
    }
}
