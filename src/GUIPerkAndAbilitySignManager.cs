/*
 * Pool of perk signs kept in a static list. ShowPerk takes the first returned sign or instantiates
 * a new child, and each sign adds itself back when it finishes. OnDestroy clears the list because
 * static state outlives the scene's objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIPerkAndAbilitySignManager : MonoBehaviour
{
    static List<GUIPerkAndAbilitySign> mAvailableSigns = new List<GUIPerkAndAbilitySign>();

    public GUIPerkAndAbilitySign CoolDownPrefab;
    GUIPerkAndAbilitySign NewSign()
    {
        if (mAvailableSigns.Count > 0)
        {
            var sign = mAvailableSigns[0];
            mAvailableSigns.Remove(sign);
            return sign;
        }
        return Instantiate(CoolDownPrefab, transform);
    }

    public void ShowPerk(Perk perk)
    {
        NewSign().Show(perk);
    }

    public static void JobsDone(GUIPerkAndAbilitySign sign)
    {
        mAvailableSigns.Add(sign);
    }

    void OnDestroy()
    {
        mAvailableSigns.Clear();
    }
}
