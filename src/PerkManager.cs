/*
 * Acts as a scene singleton that gathers every Perk component under its object at Start and relays
 * perk state changes to subscribers through events. Perks call the relay methods, and listeners
 * such as the reward and sound managers subscribe to them. Every active perk is stopped whenever
 * GameManager reports a scene change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PerkManager : MonoBehaviour {
    private static PerkManager mInstance;

    public static PerkManager Instance => mInstance;
    public static Perk[] Perks => Instance.mPerks;
    /// <summary>
    /// Perks stay locked until stage 4, so stages 1 to 3 give true.
    /// </summary>
    public static bool IsLock => GameManager.Instance.CurrentStage.StageNumber < 4;

    private void Awake() {
        mInstance = this;
    }

    public delegate void PerkStateChanged(Perk perk);
    public delegate void PerkUgradeAvailableCallback();

    public event PerkStateChanged OnCharged, OnActivated, OnDeActivated, OnUpgraded;
    public event PerkUgradeAvailableCallback OnPerkUpgardeAvalable;

    public void PerkCharged(Perk perk) {
        OnCharged?.Invoke(perk);
    }
    public void PerkActive(Perk perk) {
        OnActivated?.Invoke(perk);
    }
    public void PerkDeActive(Perk perk) {
        OnDeActivated?.Invoke(perk);
    }
    public void PerkUpgrade(Perk perk) {
        OnUpgraded?.Invoke(perk);
    }
    /// <summary>
    /// Upgrade availability is not announced while IsLock holds.
    /// </summary>
    public void PerkUpgardeAvailable() {
        if (IsLock)
            return;
        OnPerkUpgardeAvalable?.Invoke();
    }

    private Perk[] mPerks;

    void Start() {
        mPerks = GetComponentsInChildren<Perk>();
        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnScensChanged(Scenes scenes) {
        foreach (var perk in mPerks) {
            if(perk.IsActive) {
                perk.StopUsing();
            }
        }
    }

    /// <summary>
    /// Uses First, so it throws when no collected perk has that type, and mPerks is null before
    /// Start runs.
    /// </summary>
    public static Perk GetPerk(PerksType perkType) {
        return Instance.mPerks.First(perk => perk.Type == perkType);
    }
}
