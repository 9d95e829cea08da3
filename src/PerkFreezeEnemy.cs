/*
 * Freeze perk: activation applies a freeze effect to all enemies for the perk's duration, with no
 * damage, and there is nothing to undo on deactivation. Its stats display the duration in seconds.
 */
using System.Collections;
using UnityEngine;

public class PerkFreezeEnemy : Perk {

    public PerkFreezeEnemy() : base( PerksType.FreezeEnemy) { }

    protected sealed override IEnumerator Activate()
    {
        EnemyManager.Instance.AttacktoAllEnemy(0, false, AttackEffect.Freeze, Duration, 0, 1);
        yield break;
    }

    protected override void DeActivate()
    {
        
    }

    protected override string CurrentStat()
    {
        return Duration + "s";
    }

    protected override string NextStat()
    {
        // The next stat is shown as the current duration plus one second.
        return (Duration + 1) + "s";
    }
}
