/*
 * Shows an alert in the current language, coloured with AlertColor for warnings and white
 * otherwise. It hides itself after 3 real seconds and then reports to Alert.JobsDone. The realtime
 * wait lets the alert close even while time is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIAlert : MonoBehaviour
{
    public Text AlertText;
     public Color AlertColor;
    public void Show(string EnDialog, string FaDialog, AlertType type)
    {
        gameObject.SetActive(true);
        AlertText.text = Setting.Instance.CurrentLanguage == Language.En ? EnDialog : FaDialog;
        AlertText.color = type == AlertType.Warning ? AlertColor : Color.white;
        StartCoroutine(Showing());
    }
    private IEnumerator Showing()
    {
        yield return new WaitForSecondsRealtime(3);
        gameObject.SetActive(false);
        Alert.JobsDone(this);
    }


}
