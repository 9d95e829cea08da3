/*
 * Fills a card detail window with both English and Fa texts for one widget card, shows only the
 * layout of the current language, then opens it. The shown card is kept so the use button can act
 * on it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUICardInfoWindow : UIWindow
{
    public Text DescriptonTextEn;
    public Text DescriptonTextFa;
    public Text LevelTextFa;
    public Text LevelTextEn;
    public Text NameTextFa;
    public Text NameTextEn;

    public Text CurrentStatEn;
    public Text NextStatEn;

    public Text CurrentStatFa;
    public Text NextStatFa;

    public GameObject EnLayout;
    public GameObject FaLayout;
    public Image[] Icons;
    /// <summary>
    /// Last card passed to OpenInfoWindow; Use_Onclick reads it, so the window must have been
    /// opened before that button is pressed.
    /// </summary>
    private WidgetData mCard;

    public void OpenInfoWindow(WidgetData card) {
        mCard = card;
        var language = Setting.Instance.CurrentLanguage;
        EnLayout.SetActive(language == Language.En);
        FaLayout.SetActive(language == Language.Fa);

        DescriptonTextEn.text = card.EnDescription;
        DescriptonTextFa.text = card.FaDescription;
        // A level of zero or below counts as locked and gets a locked label instead of a number;
        // level 3 shows LVL 3 in English.
        LevelTextFa.text = card.Level <= 0 ? "قفل" : "سطح " + card.Level;
        LevelTextEn.text = card.Level <= 0 ? "LOCKED" : "LVL " + card.Level;
        // Both name fields get the same text, with no per-language name.
        NameTextEn.text = NameTextFa.text = card.Name;
        foreach (var icon in Icons)
        {
            icon.sprite = card.Image;
        }

        //current stat:
        CurrentStatEn.text = "Current Stat : " + card.WidgetOfData.CurrentStatDescription;
        CurrentStatFa.text = "قدرت فعلي : " + card.WidgetOfData.CurrentStatDescription;

        NextStatEn.text = "Next Stat : " + card.WidgetOfData.NextStatDescription;
        NextStatFa.text = "قدرت بعدي : " + card.WidgetOfData.NextStatDescription;
        OpenWindow();
    }

    /// <summary>
    /// Places the shown card in the deck by hand, so a full deck or a card already held is told;
    /// a locked card (level 0) is not placed.
    /// </summary>
    public void Use_Onclick() {
        if (mCard.Level > 0)
            DeckManager.Instance.SetCardToDeck(mCard, false);
        CloseWindow();
    }
}
