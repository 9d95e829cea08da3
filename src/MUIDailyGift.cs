/*
 * Shows one daily gift tile: its day, amount and reward icon, plus a highlight and a claimed
 * overlay that Refresh sets from the gift's current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIDailyGift : MonoBehaviour
{
    public Text DayNumber;
    public Text AmountText;
    public Image Icone;
    public GameObject HighLight;
    public GameObject ClaimOverLay;
    DailyGift mGift;

    public void SetData(DailyGift gift) {
        mGift = gift;
        // Coin gifts show their coin amount, and other types show their item count.
        AmountText.text = gift.Type == RewardType.Coin ? gift.CoinAmount.ToString() : gift.Count.ToString();
        Icone.sprite = RewardShowingManager.GetRewardImage(gift.Type);
        DayNumber.text = gift.DayNumer.ToString();
        Refresh();
    }

    public void Refresh() {
        HighLight.SetActive(mGift.State == GiftState.Selected);
        ClaimOverLay.SetActive(mGift.State == GiftState.Claimed);
    }
}
