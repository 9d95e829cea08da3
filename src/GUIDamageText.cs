/*
 * Shows a text label for half a second of real time and then hides its object; calling StartShow
 * again replaces the text and restarts the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIDamageText : MonoBehaviour
{
    Text mText;

    public void StartShow(string text)
    {
        gameObject.SetActive(true);
        if (mText == null)
            mText = GetComponent<Text>();
        mText.text = text;
        StopAllCoroutines();
        StartCoroutine(Showing());
    }

    IEnumerator Showing()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        StopShowing();
    }

    public void StopShowing()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
