/*
 * Gold perk: activation adds a level-based percentage to the gameplay gold boost and remembers
 * that amount, and deactivation subtracts the same stored amount.
 */
using System.Collections;
using UnityEngine;

public class PerkGoldBoost : Perk
{
    public float GoldBoostPrecent;
    float mAddedBoost;

    public PerkGoldBoost() : base(PerksType.GoldBoost) { }

    protected override IEnumerator Activate()
    {
        // The applied amount is stored so DeActivate removes exactly this value.
        mAddedBoost = GoldBoostWithLevel(Level);
        GamePlayManager.Instance.ChangeGoldBoost(mAddedBoost);
        yield break;
    }

    protected override void DeActivate()
    {
        // Removes what Activate added, even after an upgrade while active.
        GamePlayManager.Instance.ChangeGoldBoost(-mAddedBoost);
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
        // Example: with GoldBoostPrecent 15 at level 2, the boost is 15 + 20 = 35, shown as "35%".
        return GoldBoostPrecent + (level * 10);
    }


}
