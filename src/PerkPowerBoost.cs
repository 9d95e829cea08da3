/*
 * Sets the gameplay damage boost from a base percentage plus ten per level when the perk
 * activates, and clears it to zero on deactivation.
 */
using UnityEngine;
using System.Collections;

public class PerkPowerBoost : Perk {
    public float DamageBoostPrecent;

    public PerkPowerBoost() : base(PerksType.PowerBoost) {}

    protected override IEnumerator Activate() {
        GamePlayManager.Instance.ChangeDamageBoost(DamageBoostWithLevel(Level));
        yield break;
    }

    protected override void DeActivate() {
        GamePlayManager.Instance.ChangeDamageBoost(0);
    }

    protected override string CurrentStat() => $"{DamageBoostWithLevel(Level)}%";
    protected override string NextStat() => $"{DamageBoostWithLevel(Level + 1)}%";

    /// <summary>
    /// A base of 20 at level 2 gives 40, shown as 40%, and the next level gives 50.
    /// </summary>
    private float DamageBoostWithLevel(int level) => DamageBoostPrecent + level * 10;
}
