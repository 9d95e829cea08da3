/*
 * Shows one loot box card from its widget data: the icon, the level, progress toward the next
 * level, and how many cards were won.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILootBoxCard : MonoBehaviour
{
    public Image CardIcon;
    public Text LevelText;
    public Slider CardSlider;
    public Text CardClaimedText;
    public Text CardNumber;

    WidgetData mWidgetData;
    int mCardAmount;


    public void Show(SelectedCard selected)
    {
        gameObject.SetActive(true);
        mCardAmount = selected.CradAmount;
        mWidgetData = WidgetManager.GetWidgetData(selected.type);

        CardIcon.sprite = mWidgetData.Image;
        LevelText.text = mWidgetData.Level.ToString();    
        CardClaimedText.text = mWidgetData.RemainingCard().ToString()+ "/" + mWidgetData.CardForNextLevel().ToString();
        // The float cast keeps the division fractional; for example, 3 remaining of 10 gives a
        // slider value of 0.3 rather than 0.
        CardSlider.value = mWidgetData.RemainingCard() / (float)mWidgetData.CardForNextLevel();
        CardNumber.text = "x" + mCardAmount.ToString();
    }

    public void DontShow()
    {
        gameObject.SetActive(false);
    }
}
