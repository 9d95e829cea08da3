/*
 * Fills a gun detail window, for one gun, with English and Fa text sets covering the description,
 * level, name, and current and next damage. It shows only the layout of the current language, then
 * opens itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGunInfo : UIWindow
{
    public Text DescriptonTextEn;
    public Text DescriptonTextFa;
    public Text LevelTextEn;
    public Text LevelTextFa;
    public Text NameTextEn;
    public Text NameTextFa;

    public Text CurrentDpsEn;
    public Text CurrentDpsFa;
    public Text NextDpsEn;
    public Text NextDpsFa;

    public GameObject EnLayout;
    public GameObject FaLayout;

    public Image[] Icons;

    public void OpenInfoWindow(Gun gun) {
        // Points the gun's property object at this gun first, so the Dps and NextDps read below
        // belong to this gun.
        gun.GunProperty.SetData(gun);
        var language = Setting.Instance.CurrentLanguage;
        FaLayout.SetActive(language == Language.Fa);
        EnLayout.SetActive(language == Language.En);

        DescriptonTextEn.text = gun.BasicData.EnDescription;
        DescriptonTextFa.text = gun.BasicData.FaDescription;
        // Locked guns get a locked label in place of the level.
        LevelTextEn.text = gun.Locked ? "LOCKED" : "LVL " + gun.BasicData.Level;
        LevelTextFa.text = gun.Locked ? "قفل" : "سطح " + gun.BasicData.Level;
        NameTextEn.text = NameTextFa.text = gun.BasicData.Type.Name();
        foreach (var icon in Icons)
        {
            icon.sprite = gun.BasicData.Icon;
        }

        // English damage lines carry a dps suffix, while the Fa lines show the bare number.
        CurrentDpsEn.text = "Current Damage : " + gun.GunProperty.Dps.ToString() + " dps";
        NextDpsEn.text = "Next Damage : " + gun.GunProperty.NextDps.ToString() + " dps";

        CurrentDpsFa.text = "قدرت فعلي : " + gun.GunProperty.Dps.ToString();
        NextDpsFa.text = "قدرت بعدي : " + gun.GunProperty.NextDps.ToString();
        OpenWindow();
    }

    public void Ok_Onclick() {
        CloseWindow();
    }
}
