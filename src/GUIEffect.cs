/*
 * Plays a timed screen effect: it enables the child particles, fades the CanvasGroup in, holds for
 * the given seconds, fades out, then disables everything. Every wait uses real time, so the effect
 * runs even while the time scale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIEffect : MonoBehaviour
{
    public GameObject FlashObject;
    CanvasGroup mCanvas;
    ParticleSystem[] mParticleEffect;
    bool mEffectStarted;

    public void StartEffect(float time)
    {
        if (FlashObject!=null)
            FlashObject.SetActive(true);

        // While an effect runs, a repeated call only re-shows the flash object; it does not extend
        // the hold.
        if (!mEffectStarted)
            StartCoroutine(Starting(time));
    }

    IEnumerator Starting(float time)
    {
        mEffectStarted = true;

        foreach (var particle in mParticleEffect)
            particle.gameObject.SetActive(true);

        // Steps of 0.2 every 0.1 s fade in over about half a second, while the fade-out uses steps
        // of 0.1 every 0.01 s.
        while (mCanvas.alpha < 1)
        {
            mCanvas.alpha += 0.2f;
            yield return new WaitForSecondsRealtime(0.1f);
        }

        yield return new WaitForSecondsRealtime(time);

        while (mCanvas.alpha > 0)
        {
            mCanvas.alpha -= 0.1f;
            yield return new WaitForSecondsRealtime(0.01f);
        }

        foreach (var particle in mParticleEffect)
            particle.gameObject.SetActive(false);

        if (FlashObject != null)
            FlashObject.SetActive(false);

        mEffectStarted = false;
    }

    private void Awake()
    {
        mEffectStarted = false;
        // Collects the particles once; the object needs a CanvasGroup beside it for the fades.
        mParticleEffect = GetComponentsInChildren<ParticleSystem>();
        if (FlashObject != null)
            FlashObject.SetActive(false);

        foreach (var particle in mParticleEffect)
            particle.gameObject.SetActive(false);

        mCanvas = GetComponent<CanvasGroup>();
    }
}
