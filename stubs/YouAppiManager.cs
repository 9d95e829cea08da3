// Stands in for the game's own wrapper around the YouAppi rewarded-video SDK, which can't be had
// here. AdManager reaches it only on Android with the GooglePlay market; this stand-in has no ad
// inventory, so no ad ever becomes available and none is ever finished.
using UnityEngine;

public class YouAppiManager : MonoBehaviour
{
    private bool mInitialized;
    private bool mIsFinished;

    /// <summary>
    /// Whether the last rewarded video was watched to the end; read when the app regains focus.
    /// </summary>
    public bool IsFinished
    {
        get { return mIsFinished; }
    }

    public void Init()
    {
        mInitialized = true;
        Debug.Log("[YouAppi] Init: stand-in without ad inventory");
    }

    /// <summary>
    /// Asks for an ad of this type. There is none here, so AdManager.ChangeAvailable is never
    /// called and the video stays unavailable.
    /// </summary>
    public void Prepair(RewardAddType type)
    {
        Debug.Log("[YouAppi] Prepair " + type + ": no ad available" + (mInitialized ? "" : " (not initialised)"));
    }

    /// <summary>
    /// Nothing is played, so the video counts as not finished and no reward follows.
    /// </summary>
    public void ShowRewarded(RewardAddType type)
    {
        mIsFinished = false;
        Debug.Log("[YouAppi] ShowRewarded " + type + ": nothing to show");
    }
}
