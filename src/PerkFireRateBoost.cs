/*
 * Fire-rate perk: activation sets the gameplay fire-rate boost to a percentage that grows with
 * level, and deactivation sets it back to 0.
 */
using System.Collections;
using UnityEngine;

public class PerkFireRateBoost : Perk
{
    public float FireRateBoost;

    public PerkFireRateBoost() : base( PerksType.FireRateBoost) { }

    protected sealed override IEnumerator Activate()
    {
        GamePlayManager.Instance.ChangeFirerateBoost(FireRateBoostWithLevel(Level));
        yield break;
    }

    protected override void DeActivate()
    {
        // This sets an absolute value rather than subtracting one, so it clears any fire-rate
        // boost at that moment.
        GamePlayManager.Instance.ChangeFirerateBoost(0);
    }

    protected override string CurrentStat()
    {
        return FireRateBoostWithLevel(Level).ToString() + "%";
    }

    protected override string NextStat()
    {
        return FireRateBoostWithLevel(Level+1).ToString() + "%";
    }

    float FireRateBoostWithLevel(int level)
    {
        // Example: with FireRateBoost 20 at level 3, the boost is 20 + 30 = 50, shown as "50%".
        return FireRateBoost + (level * 10);
    }
}
