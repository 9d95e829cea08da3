/*
 * Atomic bomb perk: on activation it deals one hit of damage to all enemies, scaled from the main
 * gun's damage per second. It leaves no effect that deactivation must undo.
 */
using System.Collections;
using UnityEngine;

public class PerkAtomicBomb : Perk
{
    public float BaseDamage;

    public PerkAtomicBomb(): base(PerksType.AtomeBomb) { }

    protected override IEnumerator Activate()
    {
        // The coroutine does its work on its first step and then ends.
        EnemyManager.Instance.AttacktoAllEnemy(Damage(Level), false, AttackEffect.Nothing, 0, 0, 0);
        yield break;
    }

    protected override string CurrentStat()
    {
        return Damage(Level).ToString();
    }

    protected override void DeActivate()
    {
        
    }

    protected override string NextStat()
    {
        return Damage(Level + 1).ToString();
    }

    private Number Damage(int level)
    {
        // Example: with BaseDamage 10 at level 2, the multiplier is 10 + 10 = 20, times the main
        // gun's damage per second.
        return (BaseDamage + (level * 5)) * GunManager.MainGunDps();
    }
}
