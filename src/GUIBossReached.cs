/*
 * Each time the object is enabled, shows only the English or Farsi text object that matches the
 * current language setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIBossReached : MonoBehaviour
{
    public Text EnDialoge;
    public Text FaDialoge;

    Language language;

    private void OnEnable()
    {
        language = Setting.Instance.CurrentLanguage;

        EnDialoge.gameObject.SetActive(language == Language.En);
        FaDialoge.gameObject.SetActive(language == Language.Fa);
    }
}
