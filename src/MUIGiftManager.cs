/*
 * Drives the main-screen gift controls. At start it asks the gift manager for a pending gift and,
 * if one exists, shows a claim button with its icon, amount and a label chosen by gift type. It
 * also shows or hides the daily gift button through the daily gift availability event, keeping it
 * hidden before stage 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGiftManager : MonoBehaviour
{
    public GameObject DailyGiftButton;

    public GameObject Button;
    public Text ButtonText;
    public Image RewardType;
    public Text CountText;

    Gift CurrentGift;
    bool mInitialized;

    // Use this for initialization
    void Start() {
        DailyGiftManager.OnDailyGiftAvailabale += OnDailyAvalabale;
        // Hidden by default; shown only when a gift was found.
        Button.SetActive(false);
        if (GiftManager.Instance.CheckForGift())
        {
            Button.SetActive(true);
            CurrentGift =  GiftManager.Instance.CurrentGift;
            RewardType.sprite = CurrentGift.Icon;
            CountText.text = CurrentGift.Amount.ToString();
            // Both follow gift types get the same label, and every other type gets the video
            // label.
            if (CurrentGift.type == GiftType.InstaElrobexGift)
            {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Follow Us" : "دنبال کنید";
            }
            else if (CurrentGift.type == GiftType.TelegramElrobexGift) {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Follow Us" : "دنبال کنید";
            }
            else {
                ButtonText.text = Setting.Instance.CurrentLanguage == Language.En ? "Watch Video" : "تماشاي ویدیو";
            }
        }
        // Applies the daily gift state at start instead of waiting for the first event.
        OnDailyAvalabale(DailyGiftManager.Instance.CurrentGift != null);
        mInitialized = true;
    }

    void OnDestroy() {
        if (mInitialized)
            DailyGiftManager.OnDailyGiftAvailabale -= OnDailyAvalabale;
    }

    public void OnDailyAvalabale(bool available) {
        // Players below stage 4 never see the daily gift button, whatever availability is
        // reported.
        if (Player.Instance.StageNumber < 4)
        {
            DailyGiftButton.SetActive(false);
            return;
        }

        DailyGiftButton.SetActive(available);
    }

    public void Cliam_OnClick() {
        // Uses the gift stored in Start; the button is shown only when one was found.
        CurrentGift.Claim(transform.position);
        Button.SetActive(false);
    }

    public void DailyGift_OnClick() {
        MUIManager.Instance.OpenDailyGift();
    }
}
