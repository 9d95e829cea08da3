/*
 * Shows the overlay object that matches the current language, En or Fa, and hides the other.
 */
using UnityEngine;

public class GUIStartOverlay : MonoBehaviour
{
    public GameObject EnGo;

    public GameObject FaGo;
    public void Start()
    {
        EnGo.SetActive(Setting.Instance.CurrentLanguage == Language.En);
        FaGo.SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
    }
}
