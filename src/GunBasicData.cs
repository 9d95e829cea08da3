/*
 * Serializable per-gun configuration, holding the display data and base cost and DPS, together
 * with the current level that drives unlocking and upgrade prices. Upgrade spends coins through
 * Player.Pay and, only when payment succeeds, raises the level. The new level is then broadcast
 * through GunManager unless it was set during loading.
 */
using System;
using UnityEngine;

[Serializable]
public class GunBasicData
{
    public string Name;
    public GunType Type;
    public Number GunBaseCost = 250;
    public Number GunBaseDPS = 15;
    public Sprite Icon;
    [Multiline]
    public string EnDescription;
    [Multiline]
    public string FaDescription;
    /// <summary>
    /// Level 0 or below means the gun is locked; there is no upper bound.
    /// </summary>
    private int mLevel;

    public int Level { get { return mLevel; } }

    public bool Upgrade()
    {
        if (Player.Pay(CostForUpgrade()))
        {
            ChangeLevel(Level + 1);
            return true;
        }

        return false;
    }

    public void ChangeLevel(int level, bool isInitializ = false)
    {
        mLevel = level;
        // Loading passes true so that restoring saved levels does not send upgrade notifications
        // or refresh the guns.
        if (!isInitializ)
            GunManager.GunUpgrade(Type);
    }

    public Currency CostForUpgrade()
    {
        Number result = 0;
        if (Type == GunType.MG)
        {
            // MG cost follows 1.08^(L-1) x (9 + L); level 1 costs 10 and level 2 costs about
            // 11.88.
            result = Mathf.Pow(1.08f, Level - 1) * (9 + Level);
        }
        else if (Level <= 0)
        {
            // A locked gun's unlock price is its base cost, 250 by default.
            result = GunBaseCost;
        }
        else
        {
            // At level 1 this equals the base cost, 250, and each further level adds 1 to the base
            // and multiplies by another 1.05.
            result = Mathf.Pow(1.05f, Level - 1) * ((double)GunBaseCost + Level - 1);
        }

        return Currency.CoinSack(result);
    }
}
