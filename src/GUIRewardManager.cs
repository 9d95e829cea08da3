/*
 * Static pool of reward popups. ShowReward reuses the first returned popup or instantiates a new
 * child, and each popup adds itself back through JobsDone after it hides. The list is cleared on
 * destroy because static state outlives the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIRewardManager : MonoBehaviour
{
    static List<GUIReward> mAvailableRewards = new List<GUIReward>();

    public GUIReward RewardPrefab;
    GUIReward Reward()
    {
        if (mAvailableRewards.Count > 0)
        {
            var reward = mAvailableRewards[0];
            mAvailableRewards.Remove(reward);
            return reward;
        }
        return Instantiate(RewardPrefab, transform);
    }

    public void ShowReward(Sprite icone, Number numberAmount, int intAmount)
    {
        Reward().Show(icone, numberAmount, intAmount);
    }

    public static void JobsDone(GUIReward reward)
    {
        mAvailableRewards.Add(reward);
    }

    void OnDestroy()
    {
        mAvailableRewards.Clear();
    }
}
