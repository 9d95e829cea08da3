using System.Collections.Generic;

/// <summary>
/// Status effects on one enemy (freeze, poison, EMP, bash...), each running for its own time.
/// One entry is kept per effect: a new hit of a running effect keeps the longer remaining time and
/// the stronger values, so it never shortens or weakens it, and nothing stacks.
/// </summary>
public class EnemyEffect
{
    private class AddOn
    {
        public float RemainingTime;
        public double Dps;
        public float SpeedReduction;
        public bool Emp;
    }

    private Dictionary<AttackEffect, AddOn> mAddOns = new Dictionary<AttackEffect, AddOn>();

    /// <summary>
    /// speedReduction is a fraction of the speed (1 stops the enemy); dps is damage per second. A
    /// hit with no time, or one that carries nothing, registers nothing.
    /// </summary>
    public void Register(float effectTime, AttackEffect effect, Number dps, float speedReduction, bool emp)
    {
        double damage = ReferenceEquals(dps, null) ? 0 : (double)dps;
        if (effectTime <= 0 || (effect == AttackEffect.Nothing && damage <= 0 && speedReduction <= 0 && !emp))
            return;

        AddOn running;
        if (mAddOns.TryGetValue(effect, out running))
        {
            running.RemainingTime = System.Math.Max(running.RemainingTime, effectTime);
            running.Dps = System.Math.Max(running.Dps, damage);
            running.SpeedReduction = System.Math.Max(running.SpeedReduction, speedReduction);
            running.Emp |= emp;
            return;
        }

        mAddOns[effect] = new AddOn()
        {
            RemainingTime = effectTime,
            Dps = damage,
            SpeedReduction = speedReduction,
            Emp = emp
        };
    }

    /// <summary>
    /// The strongest slow counts, clamped to 0..1: 0.25 leaves three quarters of the speed.
    /// </summary>
    public float SpeedReduction()
    {
        float result = 0;
        foreach (var addOn in mAddOns.Values)
        {
            if (addOn.SpeedReduction > result)
                result = addOn.SpeedReduction;
        }
        return result > 1 ? 1 : result;
    }

    public bool IsAnyEmpAvailable()
    {
        foreach (var addOn in mAddOns.Values)
        {
            if (addOn.Emp)
                return true;
        }
        return false;
    }

    public bool IsEffectAvailable(AttackEffect effect)
    {
        return mAddOns.ContainsKey(effect);
    }

    public bool IsAnyAttackAvailable()
    {
        return mAddOns.Count > 0;
    }

    public bool IsAnyDamageEffectAvailable()
    {
        foreach (var addOn in mAddOns.Values)
        {
            if (addOn.Dps > 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Damage per second of all running effects together.
    /// </summary>
    public Number DPS()
    {
        double result = 0;
        foreach (var addOn in mAddOns.Values)
        {
            result += addOn.Dps;
        }
        return result;
    }

    /// <summary>
    /// Counts every effect down and drops the ones that ran out.
    /// </summary>
    public void Update(float deltaTime)
    {
        var expired = new List<AttackEffect>();
        foreach (var entry in mAddOns)
        {
            entry.Value.RemainingTime -= deltaTime;
            if (entry.Value.RemainingTime <= 0)
                expired.Add(entry.Key);
        }

        foreach (var effect in expired)
        {
            mAddOns.Remove(effect);
        }
    }

    public void RemoveAllAddOn()
    {
        mAddOns.Clear();
    }
}
