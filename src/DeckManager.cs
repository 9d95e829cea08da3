/*
 * Builds a fixed row of deck slots when the game starts, restoring the unlock count and per-slot
 * card types that LoadDefaults or LoadData stored earlier, then keeps the slots in step with stage
 * changes and widget updates. LoadDefaults or LoadData must run before OnGameStarted, which
 * indexes mSavedWidgetType once per slot. Slots unlock either when the selected stage reaches
 * their requirement or through DeckUnlock, which opens the next slot and raises the gem or non-gem
 * event. SaveData writes the card types (-1 for empty) and the unlocked count in the same shape
 * LoadData reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class DeckManager : MonoBehaviour, IDataClient
{
    public delegate void DeckChangedCallBack(Deck deck);
    /// <summary>
    /// Static events let listeners subscribe without an instance; card changes and emptied slots
    /// are raised through the static helpers below.
    /// </summary>
    public static event DeckChangedCallBack OnDeckCardChanged;
    public static event DeckChangedCallBack OnDeckUnlockWithoutGem;
    public static event DeckChangedCallBack OnDeckUnlockWithGem;
    public static event DeckChangedCallBack OnDeckEmpty;

    public static DeckManager Instance => mInstance;

    /// <summary>
    /// Assigned in Awake, so the last DeckManager to wake becomes the instance.
    /// </summary>
    private static DeckManager mInstance;
    private List<Deck> mDecks = new List<Deck>();
    public List<Deck> Decks => mDecks;
    public int HowManyDeckAvailable = 15;
    public int HowManyUnlockAtFirst = 3;

    private int mUnlockDecks;
    /// <summary>
    /// Widget type per slot as an int, with -1 meaning the slot starts empty.
    /// </summary>
    private List<int> mSavedWidgetType = new List<int>();

    public static void DeckCardChange(Deck deck)
    {
        OnDeckCardChanged?.Invoke(deck);
    }

    public static void DeckEmpty(Deck deck)
    {
        OnDeckEmpty?.Invoke(deck);
    }

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnGameStarted()
    {
        bool unlockableMarked = false;
        for (int i = 0; i < HowManyDeckAvailable; i++)
        {
            Deck deck = new Deck();
            mDecks.Add(deck);
            deck.SetData(CostForDeck(i), StageForUnlock(i), i);
            // With mUnlockDecks of 3, slots 0 to 2 are unlocked, slot 3 is the only unlockable
            // locked slot, and slots 4 and up stay unlockable false.
            if (i < mUnlockDecks)
            {
                mDecks[i].Unlock(false, true);
                mDecks[i].SetUnLockAble(true);
            }
            else
            {
                if (unlockableMarked)
                    mDecks[i].SetUnLockAble(false);
                else
                {
                    mDecks[i].SetUnLockAble(true);
                    unlockableMarked = true;
                }
            }
            if (mSavedWidgetType[i] != -1)
            {
                deck.SetCard(WidgetManager.GetWidgetData((WidgetType) mSavedWidgetType[i]), true);
            }
        }

        // Subscribed only after the slots exist, so stage and widget handlers always act on the
        // full list.
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        GameManager.Instance.OnStageChanged += OnStageChanged;
    }

    public void DeckUnlock(Deck deck, bool withGem, bool isInitialized)
    {
        // Outside initialization, unlocking a slot makes the next one unlockable, keeping the
        // one-at-a-time chain; the last slot has no successor.
        if (!isInitialized && (deck.DeckNumber + 1) < Decks.Count)
        {
            Decks[deck.DeckNumber + 1].SetUnLockAble(true);
        }

        if (withGem)
            OnDeckUnlockWithGem?.Invoke(deck);
        else
            OnDeckUnlockWithoutGem?.Invoke(deck);
    }

    private void OnStageChanged(int currentSelected)
    {
        foreach (var deck in Decks)
        {
            // Every locked slot whose required stage is at or below the selected stage unlocks
            // without gems.
            if (deck.Lock && deck.StageToUnlock <= currentSelected)
                deck.Unlock(false, false);
        }
    }

    private void OnWidgetDataChanged(WidgetData widgetData, bool initialize)
    {
        // Always places the card with the flag set, so no alert is shown.
        SetCardToDeck(widgetData,true);
    }

    private int CostForDeck(int deckNumber)
    {
        return StageForUnlock(deckNumber) * 2;
    }

    private int StageForUnlock(int deckNumber)
    {
        // With the default of 3, slots 0 to 2 need stage 0, slot 3 needs 5, slot 4 needs 5 times
        // 1.7 rounded to 2, giving 10, and slot 5 needs 15; cost is double these.
        return deckNumber < HowManyUnlockAtFirst
            ? 0
            : 5 * Mathf.RoundToInt(Mathf.Pow(1.7f, deckNumber - HowManyUnlockAtFirst));
    }

    public void RemoveFromDeck(WidgetData card)
    {
        foreach (var deck in Decks)
        {
            if (deck.Card == card)
            {
                deck.Empty();
            }
        }
    }

    public void SetCardToDeck(WidgetData card, bool WithGettinANewCard)
    {
        bool cardPlaced = false;
        foreach (var deck in Decks)
        {
            // A card held in any slot ends the search, so one card never sits in two slots.
            if (deck.Card == card)
            {
                if(!WithGettinANewCard)
                    Alert.Show("Card Is Already In Deck" , "کارت داخل دست شماست" , AlertType.Dialog);
                return;
            }

            // The first unlocked empty slot in list order receives the card.
            if (!deck.Lock && deck.IsEmpty && !Decks.Exists(x => x.Card == card))
            {
                deck.SetCard(card, WithGettinANewCard);
                cardPlaced = true;
                return;
            }
        }

        // The full-deck alert appears only for manual placement.
        if (!cardPlaced && !WithGettinANewCard)
        {
            Alert.Show("Your Deck Is Full!", "دست شما پر است", AlertType.Alert);
        }
    }

    #region IDataClient
    void IDataClient.LoadDefaults()
    {
        mUnlockDecks = HowManyUnlockAtFirst;
        for (int i = 0; i < HowManyDeckAvailable; i++)
        {
            if (i == 0)
            {
                // Slot 0 starts holding widget type 0; every other slot starts empty.
                mSavedWidgetType.Add(0);

            }
            else
            {
                mSavedWidgetType.Add(-1);

            }
        }
        
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        // Values are cast straight from object, so they must be boxed ints under the keys SaveData
        // writes.
        mUnlockDecks = (int)data["UnlockDeck"];
        foreach (var cardType in data["Cards"] as List<object>)
        {
            mSavedWidgetType.Add((int)cardType);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        int unlockDeck = 0;
        List<int> cardTypes = new List<int>();
        for (int i = 0; i < Decks.Count; i++)
        {
            if(Decks[i].Card == null)
                cardTypes.Add(-1);
            else
                cardTypes.Add((int)Decks[i].Card.Type);

            // This counts unlocked slots anywhere, while OnGameStarted unlocks that many slots
            // from the front.
            if (!Decks[i].Lock)
                unlockDeck++;
        }

        data["Cards"] = cardTypes;
        data["UnlockDeck"] = unlockDeck;
    }

    void IDataClient.Startup()
    {

    }
    #endregion
}
