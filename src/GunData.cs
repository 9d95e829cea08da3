/*
 * Serializable firing stats for one gun, bound to its Gun by SetData. Level-dependent values such
 * as DPS, fire rate and per-shot damage read the bound gun's level on every access. SetData must
 * therefore run before any of them is read. SetData also caches the per-shot damage as DPS divided
 * by fire rate.
 */
using System;
using UnityEngine;


[Serializable]
public class GunData
{
    public AimingType AimType;
    public float BaseFireRate;
    public float Range = 200f;
    public float Accuracy = 1f;
    public float BulletSpeed;
    public AttackEffect EffectType;
    public float EffectDuration;
    public float SpeedReduction;
    public bool EMP;
    public float EffectDPSMultiplier;
    private Gun mGun;
    private Number mDamage;


    private int mLevel { get { return mGun.BasicData.Level; } }
    public Number Damage
    {
        // Applies the game manager's damage boost to the per-shot value cached by the last SetData
        // call; a boost of 0.2 gives 1.2 times the damage.
        get { return mDamage * (1 + GameManager.Instance.DamageBoost); }
    }

    public Number Dps { get { return GetDpsWithLevel(mLevel); } }

    public Number NextDps { get { return GetDpsWithLevel(mLevel + 1); } }

    private Number GetDpsWithLevel(float level)
    {
        Number result = 0;
        if (mGun.typeOfGun == GunType.MG)
        {
            // MG DPS: level x 1.05^(level-1) x (1 + other guns' bonus) x (1 +
            // floor((level-1)/20)); with level 1 and no bonus this gives 1, and the last factor
            // rises to 2 at level 21.
            result = level * Mathf.Pow(1.05f, level - 1) * (1 + GunManager.MainGunBonusDps()) * (1 + Mathf.Floor((level - 1) / 20));
        }
        else
        {
            // Other guns: index x level x 1.09^(level-1) x (1 + floor(level/10)) x base DPS; with
            // index 1, level 1 and a base of 15 this gives 15, and a gun at index 0 always has 0
            // DPS.
            result = mGun.IdexOfGun * level * Mathf.Pow(1.09f, level - 1) * (1 + Mathf.Floor(level / 10.0f)) * (double)mGun.BasicData.GunBaseDPS;
        }

        return result;
    }

    public float FireRate
    {
        // Grows by 0.1% per level above 1; level 1 gives the base rate, and level 101 gives 1.1
        // times the base rate.
        get { return BaseFireRate * (1 + (mLevel - 1) * 0.001f); }
    }

    public void SetData(Gun gun)
    {
        mGun = gun;
        // Per-shot damage is chosen so that shots per second multiplied by damage equals DPS; for
        // example, 30 DPS at 2 shots per second gives 15 per shot.
        mDamage = Dps / FireRate;
    }

    public Number EffectDPS { get { return Dps * EffectDPSMultiplier; } }
}
