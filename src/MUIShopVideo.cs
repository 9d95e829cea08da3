/*
 * Drives the free-gem rewarded-video card. Its state is read from ShopData on every access, so
 * each call gets the current availability. A click acts according to that state. It shows an ad
 * and claims the reward when one is available; otherwise it shows an alert or dialog, and asks for
 * a new ad when none is loaded. Ad events, clicks and each frame all funnel into ChangeUI, which
 * toggles the unavailable, timer and no-ad layouts. Start prepares an ad and subscribes; OnDisable
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIShopVideo : MonoBehaviour
{
    public Text GemText;
    public Text TimerText;
    public GameObject TimerLayout;
    public GameObject UnAvalableObject;
    public GameObject NoAdLayout;

    private ShopAdState mCurrentState
    {
        get
        {
            // Recomputed on each read, so two reads within one method can return different states.
            return ShopData.Instance.CheckAdReward();
        }
    }
    
	void Start ()
    {
        AdManager.PrepareAdd(RewardAddType.FreeGem);
        AdManager.OnVideoWatched += OnVideoWatched;
        AdManager.OnAdAvailable += OnAdAvailable;
        GemText.text = ShopData.Instance.GemAmountForVideo.ToString();
        ChangeUI();
    }

    private void OnAdAvailable(bool available)
    {
        ChangeUI();
    }

    private void OnVideoWatched(string type)
    {
        ChangeUI();
    }

    public void OnClick()
    {
        switch (mCurrentState)
        {
            case ShopAdState.Available:

                // Claim runs only from the callback that AdManager invokes for this ad.
                AdManager.ShowAdd(RewardAddType.FreeGem, () =>
                {
                    Claim();
                });
                break;
            case ShopAdState.WaitForNext:

                Alert.Show("Wait For Next", "موجود نیست", AlertType.Dialog);

                break;
            case ShopAdState.NoAd:

                Alert.Show("Ads isn’t available now", "موجود نیست", AlertType.Dialog);
                AdManager.PrepareAdd(RewardAddType.FreeGem);
                break;
            case ShopAdState.Unavailable:

                DialogBox.Show(DialogType.Dialog, "You have watched enough ads video today, please try it tomorrow", "ویدیوی برای مشاهده موجود نیست");

                break;
            default:
                break;
        }

        ChangeUI();
    }

    private void Claim()
    {
        // A new ad is requested before claiming, so the next video can load while the reward is
        // granted.
        AdManager.PrepareAdd(RewardAddType.FreeGem);
        ShopData.Instance.ClaimAdReward();
        ChangeUI();
    }

    private void ChangeUI()
    {
        UnAvalableObject.SetActive(mCurrentState == ShopAdState.Unavailable);
        TimerLayout.SetActive(mCurrentState == ShopAdState.WaitForNext);
        NoAdLayout.SetActive(mCurrentState == ShopAdState.NoAd);
    }

    void Update ()
    {
        // The layouts are refreshed every frame except in the NoAd state, which changes through
        // OnAdAvailable or a click.
        if (mCurrentState != ShopAdState.NoAd)
        {
            ChangeUI();
        }

        if (mCurrentState != ShopAdState.WaitForNext)
        {
            return;
        }

        if (ShopData.Instance.RemainingTimeForNext() <= 0)
        {
            ChangeUI();
        }

           

        // The countdown text is updated only in the WaitForNext state, because the method returns
        // earlier for every other state.
        TimerText.text = MathHelper.GetTimeString(ShopData.Instance.RemainingTimeForNext());
    }

    private void OnDisable()
    {
        AdManager.OnVideoWatched -= OnVideoWatched;
        AdManager.OnAdAvailable -= OnAdAvailable;
    }
}
