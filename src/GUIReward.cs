/*
 * Pooled reward popup. Show sets the icon and the amount, then fades in by 0.1 every 0.05 s, holds
 * for three seconds, fades out and hands itself back to the reward manager's pool. Realtime waits
 * keep it running regardless of time scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIReward : MonoBehaviour
{
    public Image IconeImage;

    public Text AmountText;

    CanvasGroup mCanvasGroup;

    public void Show(Sprite icone, Number numberAmount, int intAmount)
    {
        if (mCanvasGroup == null)
        {
            mCanvasGroup = GetComponent<CanvasGroup>();
        }

        IconeImage.sprite = icone;
        // A zero big-number amount falls back to showing the integer amount.
        AmountText.text = (double)numberAmount == 0 ? intAmount.ToString() : numberAmount.ToString();
        gameObject.SetActive(true);
        StartCoroutine(Showing());

    }

    IEnumerator Showing()
    {
        while (mCanvasGroup.alpha < 1)
        {
            mCanvasGroup.alpha += 0.1f;

            yield return new WaitForSecondsRealtime(0.05f);
        }

        yield return new WaitForSecondsRealtime(3);

        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= 0.1f;

            yield return new WaitForSecondsRealtime(0.05f);
        }

        StopShow();
    }
    void StopShow()
    {
        gameObject.SetActive(false);
        GUIRewardManager.JobsDone(this);
    }
}
