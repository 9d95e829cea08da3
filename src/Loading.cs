/*
 * A fade overlay shared through Instance. Show fades the CanvasGroup in and blocks input, then
 * holds it until the given AsyncOperation finishes or DoNotShow is called. It then fades out
 * before letting input through again.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    private static Loading mInstance;

    private bool mActived;

    public static Loading Instance
    {
        get
        {
            return mInstance;
        }
    }

    private CanvasGroup mCanvasGroup;

    private void Awake()
    {
        mInstance = this;
    }

    public bool Actived
    {
        get
        {
            return mActived;
        }
    }

    /// <summary>
    /// Needs Start to have run, since mCanvasGroup is only fetched there.
    /// </summary>
    public void Show(AsyncOperation operation = null)
    {
        mActived = true;
        mCanvasGroup.blocksRaycasts = true;
        StartCoroutine( Showing( operation ) );
    }

    IEnumerator Showing(AsyncOperation operation = null)
    {
        // Stops early if DoNotShow arrives during the fade-in; from alpha 0 it takes four frames
        // at 0.3 per frame.
        while ( mCanvasGroup.alpha < 1f && mActived)
        {
            mCanvasGroup.alpha += 0.3f;
            yield return new WaitForEndOfFrame();
        }

        mCanvasGroup.alpha = 1f;


        if (operation != null)
        {
            while (!operation.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            mActived = false;
        }

        while (mActived)
            yield return new WaitForEndOfFrame();

        // Fades out at 0.1 per frame, so a full fade-out takes about ten frames.
        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= 0.1f;
            yield return new WaitForEndOfFrame();
        }

        mCanvasGroup.blocksRaycasts = false;
    }

    public void DoNotShow()
    {
        mActived = false;
    }

    private void Start()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
    }
}
