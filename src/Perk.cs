/*
 * Base class for a perk: it holds the perk's level and charge count, stored encrypted through
 * SecureInt and read through properties. It computes upgrade cost and duration, and runs a state
 * machine. Use spends a charge, marks the perk Activated, starts a stopwatch that calls StopUsing
 * after the duration, and runs the subclass's Activate coroutine. StopUsing sets it back to
 * DeActivated and calls the subclass's DeActivate. PerkManager is told about each charge, upgrade
 * and state change. Level and charges are saved and loaded through IDataClient.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Perk : MonoBehaviour, IDataClient
{
    /// <summary>
    /// Awake replaces the inspector value with its encrypted form, so the value must be read
    /// through GetEnergy.
    /// </summary>
    public int EnergyNeed;
    public Sprite PerkSprite;
    public float BaseDuration;
    public AudioClip SFX;

    private int mLevel = SecureInt.One;
    private int mCharges = SecureInt.Zero;
    private DateTime mActiveDateTime;
    private PerksType mType;
    private PerkState mState;

    protected abstract IEnumerator Activate();
    protected abstract void DeActivate();
    protected abstract string CurrentStat();
    protected abstract string NextStat();
    
    protected Perk(PerksType perkType)
    {
        mType = perkType;
    }

    public int Level
    {
        get
        {
            return SecureInt.Decrypt(mLevel);
        }
        set
        {
            mLevel = SecureInt.Encrypt(value);
        }

    }

    public float Duration
    {
        get
        {

            // Power boost lasts 3 seconds at level 1 and one more second per level, for example 6
            // seconds at level 4. Every other type uses BaseDuration.
            return Type == PerksType.PowerBoost ? 3 + (Level - 1) : BaseDuration;
            
        }
    }

    public string CurrentStatDescription
    {
        get
        {
            return CurrentStat();
        }
    }

    public string NextStatDescription
    {
        get
        {
            return NextStat();
        }
    }

    public float RemainingTime
    {
        get
        {
            // This is the duration minus the seconds elapsed since activation, clamped at 0. It is
            // 0 whenever the perk is not activated.
            return mState == PerkState.Activated ? (float)Math.Max(Duration - (DateTime.Now - mActiveDateTime).TotalSeconds, 0) : 0;
        }
    }

    public PerksType Type
    {
        get
        {
            return mType;
        }
    }

    public PerkState State
    {
        get
        {
            return mState;
        }
    }

    public bool IsActive
    {
        get
        {
            return mState == PerkState.Activated;
        }
    }

    public int ChargeCount
    {
        get
        {
            return SecureInt.Decrypt(mCharges);
        }
        set
        {
            mCharges = SecureInt.Encrypt(value);
        }
    }

    private void Awake()
    {
        EnergyNeed = SecureInt.Encrypt(EnergyNeed);
    }

    public int GetEnergy()
    {
        return SecureInt.Decrypt(EnergyNeed);
    }

    public bool CheckForUpgrade()
    {
        var result = Player.Coins.Covers(CostForNextUpgrade());

        // Besides returning affordability, a true result notifies PerkManager that an upgrade is
        // available.
        if (result)
        {
            PerkManager.Instance.PerkUpgardeAvailable();
        }

        return result;
    }

    public void Charge(int count, bool IsUsed = false)
    {
        ChargeCount = count + ChargeCount;
        // Passing true suppresses the PerkCharged notification.
        if (!IsUsed) {
            PerkManager.Instance.PerkCharged(this);
        }
    }

    public bool Upgrade(Vector3 starPosition)
    {
        // Nothing changes when the payment fails. On success the level rises by one, a sound
        // plays, and 10 stars are added at the given position.
        if (Player.Pay(Currency.CoinSack(CostForNextUpgrade())))
        {
            ChangeLevel(Level + 1);
            SoundManager.PlayUpgrad();

            Player.AddStars(10, starPosition);
            return true;
        }
        return false;
    }

    public void ChangeLevel(int level)
    {
        Level = level;
        PerkManager.Instance.PerkUpgrade(this);
    }

    public Number CostForNextUpgrade()
    {
        switch (Type)
        {
            case PerksType.PowerBoost:
                // Example: power boost at level 1 costs round(500 × 1.5 × 1) = 750, and at level 2
                // it costs 500 × 2.25 × 2 = 2250. The default case has no level factor, so level 1
                // costs round(60 × 1.8) = 108.
                return Mathf.Round(500 * Mathf.Pow(1.5f, Level) * Level);
            case PerksType.FireRateBoost:
                return Mathf.Round(250 * Mathf.Pow(1.5f, Level) * Level);
            case PerksType.FreezeEnemy:
                return Mathf.Round(600 * Mathf.Pow(1.4f, Level) * Level);
            case PerksType.GoldBoost:
                return Mathf.Round(450 * Mathf.Pow(1.5f, Level) * Level);
            case PerksType.AtomeBomb:
                return Mathf.Round(500 * Mathf.Pow(1.5f, Level) * Level);
            default:
                return Mathf.Round(60 * Mathf.Pow(1.8f, Level));
        }
    }

    protected void ChangeState(PerkState newState)
    {
        mState = newState;

        if (mState == PerkState.Activated)
        {
            // The stopwatch gets the duration truncated to whole seconds and calls StopUsing when
            // it ends. The activation time recorded next is what RemainingTime measures from.
            new StopWatch("Perk: " + mType, (int)Duration, (x) => { StopUsing(); });
            mActiveDateTime = DateTime.Now;
        }
    }

    private void ActivatePerk()
    {
        StartCoroutine(Activate());
        PerkManager.Instance.PerkActive(this);
    }

    public void Use()
    {
        if (mState == PerkState.DeActivated)
        {
            if (ChargeCount > 0)
            {
                // The charge is spent and the state set before the coroutine starts, so code run
                // during Activate already sees the perk as active.
                ChargeCount = ChargeCount - 1;
                ChangeState(PerkState.Activated);
                ActivatePerk();
            }
            else
            {

                Log.e("[Perk] No charges for " + mType);
            }
        }
        else
        {
            Log.e("[Perk] Can not use an active perk: " + mType);
        }
    }

    public void StopUsing()
    {
        if (mState == PerkState.Activated)
        {
            // The state changes before PerkManager is notified and before the subclass undoes its
            // effect.
            ChangeState(PerkState.DeActivated);
            PerkManager.Instance.PerkDeActive(this);
            DeActivate();
        }
        else
        {
            Log.e("[Perk] Can not stop a stopped perk: " + mType);
        }
    }

    void IDataClient.LoadDefaults()
    {
        ChargeCount = 0;
        Level = 1;
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        // These keys must match SaveData. A missing key throws KeyNotFoundException, and a value
        // that is not a boxed int throws on the cast.
        ChargeCount = (int)data["ChargedCount"];
        Level = (int)data["Level"];
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        data["ChargedCount"] = ChargeCount;
        data["Level"] = Level;
    }

    void IDataClient.Startup()
    {

    }
}
