/*
 * Holds three values set by the constructor: the ad provider, and the Reward and Completed flags.
 */
using UnityEngine;

public class VideoAdInfo
{
    public AdProviders Provider;
    public bool Reward;
    public bool Completed;
    public VideoAdInfo(AdProviders provider, bool reward, bool completed)
    {
        Provider = provider;
        Reward = reward;
        Completed = completed;
    }
}
