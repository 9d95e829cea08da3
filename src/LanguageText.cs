/*
 * Sets the Text on the same object to EnText when the language is En and to FaText otherwise. It
 * reapplies that choice on each Setting.OnLanguageChanged until the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;



// Copy me to my text object
public class LanguageText : MonoBehaviour
{

    

    [Multiline]
    public string FaText;
    [Multiline]
    public string EnText;

    private Text mText;



    void Start()
    {
        mText = GetComponent<Text>();
        mText.text = Setting.Instance.CurrentLanguage == Language.En ? EnText : FaText;
        Setting.OnLanguageChanged += OnLanguageChanged;
    }

    private void OnLanguageChanged(Language language)
    {
        mText.text = Setting.Instance.CurrentLanguage == Language.En ? EnText : FaText;
    }

    void OnDestroy()
    {
        Setting.OnLanguageChanged -= OnLanguageChanged;

    }
}
