/*
 * Fills an info window for one perk with both an English and a Fa set of labels, then activates
 * only the layout that matches the current language. If the language is neither En nor Fa, both
 * layouts stay hidden. Every Image in Icons gets the same perk sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkInfo : UIWindow
{
    public Image[] Icons;
    public Text DescriptionFa;
    public Text DescriptionEn;
    public Text NameEn;
    public Text NameFa;
    public Text LevelEn;
    public Text LevelFa;
    public Text DurationEn;
    public Text DurationFA;
    public Text CurrentStatEn;
    public Text CurrentStatFa;
    public Text NextStatEn;
    public Text NextStatFa;
    public GameObject FaLayout;
    public GameObject EnLayout;

    public void Open(Perk data)
    {
        OpenWindow();
        var language = Setting.Instance.CurrentLanguage;
        foreach (var icon in Icons)
        {
            icon.sprite = data.PerkSprite;
        }
        // Both name labels get the same text, because Name() already picks the language from the
        // current setting.
        NameEn.text = NameFa.text = data.Type.Name();
        LevelEn.text = "LVL " + data.Level;
        LevelFa.text = "سطح " + data.Level;
        DescriptionFa.text = data.Type.Description(Language.Fa);
        DescriptionEn.text = data.Type.Description(Language.En);


        EnLayout.SetActive(language == Language.En);
        FaLayout.SetActive(language == Language.Fa);

        DurationEn.text = "Duraiton : " + data.Duration + "s";
        DurationFA.text = "زمان : " + data.Duration + "s";

        // The stat strings come from the perk's subclass through CurrentStatDescription and
        // NextStatDescription, so each perk type formats its own value, for example a percentage
        // or seconds.
        CurrentStatEn.text = "Current Stat : " + data.CurrentStatDescription;
        NextStatEn.text = "Next Stat : " + data.NextStatDescription;

        CurrentStatFa.text = "قدرت فعلي : " + data.CurrentStatDescription;
        NextStatFa.text = "قدرت بعدي : " + data.NextStatDescription;


    }

}
