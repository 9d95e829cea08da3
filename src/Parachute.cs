/*
 * Shows a parachute: Release activates it and plays the release animation, and Landing plays the
 * landing animation, then hides the object four seconds later.
 */
using System.Collections;
using UnityEngine;

public class Parachute : MonoBehaviour {
    private Animator mAnimator;

    public void Release()
    {
        gameObject.SetActive(true);

        // The Animator is fetched here on first use, so Landing works only after Release has run.
        if (mAnimator == null)
        {
            mAnimator = GetComponent<Animator>();
        }

        mAnimator.SetTrigger("Release");
    }

    public void Landing()
    {
        mAnimator.SetTrigger("Landing");
        StartCoroutine(StartLanding());
    }

    private IEnumerator StartLanding()
    {
        yield return new WaitForSeconds(4);
        gameObject.SetActive(false);
    }
}
