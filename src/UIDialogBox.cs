/*
 * Shows a message or a yes/no question in the player's language and, when OK is pressed, runs the
 * stored action before closing.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIDialogBox : UIWindow
{
    public Text ENText;
    public Text FAText;
    public GameObject NoButton;
    System.Action mPostAction;
    public void Show(DialogType type, string EnDialog, string FaDialog, System.Action okClickAction)
    {
        mPostAction = okClickAction;
        // The No button shows only for questions. OK runs the action, if any, before closing.
        NoButton.SetActive(type == DialogType.Question);
        Language language = Setting.Instance.CurrentLanguage;
        ENText.text = EnDialog;
        FAText.text = FaDialog;
        // Only the current language's text stays active. A language other than En or Fa leaves
        // both hidden.
        ENText.gameObject.SetActive(language == Language.En);
        FAText.gameObject.SetActive(language == Language.Fa);
        OpenWindow();
    }

    public void Ok_OnClick()
    {
        if (mPostAction != null)
        {
            mPostAction();
        }
        CloseWindow();
    }
}
