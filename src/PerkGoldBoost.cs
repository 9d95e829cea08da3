using System.Collections;
using UnityEngine;

/// <summary>
/// Adds a gold percentage on activation and subtracts it on deactivation.
/// </summary>
public class PerkGoldBoost : Perk
{
    public float GoldBoostPrecent;

    public PerkGoldBoost() : base(PerksType.GoldBoost) { }

    protected override IEnumerator Activate()
    {
        GamePlayManager.Instance.ChangeGoldBoost(GoldBoostWithLevel(Level));
        yield break;
    }

    protected override void DeActivate()
    {
        // This uses the current Level, so upgrading while active removes a different amount than
        // was added.
        GamePlayManager.Instance.ChangeGoldBoost(-GoldBoostWithLevel(Level));
    }

    protected override string CurrentStat()
    {
        return GoldBoostWithLevel(Level).ToString() + "%";
    }

    protected override string NextStat()
    {
        return GoldBoostWithLevel(Level + 1).ToString() + "%";
    }

    float GoldBoostWithLevel(int level)
    {
        // Adds 10 per level; with a base of 15, level 2 gives 35%.
        return GoldBoostPrecent + (level * 10);
    }


}
