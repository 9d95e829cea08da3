/*
 * Holds loot boxes the player has earned but not yet opened, kept as a stack, and hands them to
 * LootBoxManager one at a time. AddLootBox pushes a box and Claim pops the newest one, and both
 * raise OnLootBoxAvalable so listeners can refresh. Through IDataClient the stack is saved as a
 * list of ints. On LoadData that list is read into a separate list, and the boxes are only pushed
 * onto the stack in Startup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvailableLootBoxManager :MonoBehaviour, IDataClient {

    private static AvailableLootBoxManager mInstance;


    public static AvailableLootBoxManager Instance {
        get { return mInstance; }
    }
    /// <summary>
    /// Pushing directly onto UnClaimedLootBox skips the OnLootBoxAvalable event; only AddLootBox
    /// raises it.
    /// </summary>
    private Stack<lootBoxType> mUnClaimedLootBox = new Stack<lootBoxType>();

    private List<lootBoxType> mSavedUnClaimedLoots = new List<lootBoxType>();

    public Stack<lootBoxType> UnClaimedLootBox {
        get { return mUnClaimedLootBox; }
    }

    public bool LootBoxAvailable {
        get { return UnClaimedLootBox.Count > 0; }
    }

    public delegate void ProgresBarChangeCallBack();
    public static event ProgresBarChangeCallBack OnLootBoxAvalable;

    private void Awake() {
        mInstance = this;
    }

    private void Start() {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnGameStarted() {
    }

    public void AddLootBox(lootBoxType type) {
        UnClaimedLootBox.Push(type);
        AvailableLootBoxChanged();
    }

    public void AvailableLootBoxChanged() {
        if (OnLootBoxAvalable != null) {
            OnLootBoxAvalable();
        }
    }

    /// <summary>
    /// Does nothing when the stack is empty; otherwise the most recently added box is created
    /// first.
    /// </summary>
    public void Claim() {
        if (mUnClaimedLootBox.Count > 0) {
            LootBoxManager.Instance.CreateNew(mUnClaimedLootBox.Pop());
            AvailableLootBoxChanged();
        }
    }

    void IDataClient.LoadDefaults() {
     
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data) {
        List<object> loots = data["Loots"] as List<object>;
        for (int i = 0; i < loots.Count; i++) {
            mSavedUnClaimedLoots.Add((lootBoxType)loots[i]);
        }
    }

    /// <summary>
    /// Enumerating a Stack yields the top item first, so the list is written newest first.
    /// </summary>
    void IDataClient.SaveData(ref Dictionary<string, object> data) {
        List<int> loots = new List<int>();
        foreach (lootBoxType ltype in UnClaimedLootBox)
        {
            loots.Add((int)ltype);
        }

        data["Loots"] = loots;
    }

    void IDataClient.Startup() {
        // The saved order is newest first, so it is pushed oldest first to keep the claim order.
        mSavedUnClaimedLoots.Reverse();
        foreach (lootBoxType ltype in mSavedUnClaimedLoots) {
            // Each restored box goes through AddLootBox, so the event fires once per box.
            AddLootBox(ltype);
        }
    }
}
