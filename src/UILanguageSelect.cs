/*
 * The language buttons set the chosen language through Setting, then close this window and the
 * settings window, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILanguageSelect : UIWindow
{
    
    public void English_OnClick()
    {
        Setting.Instance.ChangeLanguage(Language.En);
        CloseWindow();
        UIManager.Instance.CloseSettingWindow();
        return;
    }

    public void Farsi_Onclick()
    {
        Setting.Instance.ChangeLanguage(Language.Fa);
        CloseWindow();
        UIManager.Instance.CloseSettingWindow();
        return;
    }
}
