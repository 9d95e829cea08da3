/*
 * Pooled on-screen sign for an active perk. Show puts the perk sprite on both images, activates
 * the object and starts two coroutines. One drains the icon fill over the perk's duration. The
 * other fades in, waits while that countdown runs, then fades out, deactivates the sign and
 * returns it to the manager's pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIPerkAndAbilitySign : MonoBehaviour
{
    public Image IconeImage;

    public Image BackIcone;

    CanvasGroup mCanvasGroup;

    bool IsCounting;
    public void Show(Perk perk)
    {
        if (mCanvasGroup == null)
        {
            mCanvasGroup = GetComponent<CanvasGroup>();
        }
        var sprite = perk.PerkSprite;
        IconeImage.sprite = sprite;
        BackIcone.sprite = sprite;
        gameObject.SetActive(true);
        StartCoroutine(Counting(perk.Duration));
        StartCoroutine(Showing());

    }


    IEnumerator Showing()
    {
        while (mCanvasGroup.alpha < 1)
        {
            mCanvasGroup.alpha += 0.1f;

            yield return new WaitForFixedUpdate();
        }

        while (IsCounting)
        {
            yield return new WaitForFixedUpdate();
        }


        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= 0.1f;

            yield return new WaitForFixedUpdate();
        }

        StopShow();
    }

    IEnumerator Counting(float time)
    {
        IsCounting = true;
        float elpsedTime = 0;
        while (elpsedTime < time)
        {
            elpsedTime += Time.deltaTime;
            // The fill runs from 1 down to 0. For example, 2 s into a 10 s perk it is 0.8.
            IconeImage.fillAmount = 1 - elpsedTime / time;
            yield return new WaitForFixedUpdate();
        }
        IsCounting = false;

    }

    void StopShow()
    {
        gameObject.SetActive(false);
        GUIPerkAndAbilitySignManager.JobsDone(this);
    }

}
