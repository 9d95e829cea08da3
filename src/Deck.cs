/*
 * Holds one deck slot: an optional card, a lock flag that starts set, and the gem cost, unlock
 * stage and slot number given by SetData. Every change notifies DeckManager, and a card's in-deck
 * flag is set when it enters the slot and cleared when it leaves.
 */
using System;
using UnityEngine;

public class Deck
{
    private WidgetData mCard;
    private  Boolean mLock = true;
    private Boolean mUnLockable;
    private Int32 mGemCost;
    private Int32 mStageToUnlock;
    private Int32 mDeckNumber;      

    public WidgetData Card { get { return mCard; } }

    public Boolean Lock { get { return mLock; } }

    public Boolean UnLockable { get { return mUnLockable; } }

    public Boolean IsEmpty { get { return Card == null; } }

    public Int32 GemCost{get { return mGemCost; }}

    public int StageToUnlock {get {return mStageToUnlock;}}

    public int DeckNumber {get {return mDeckNumber;}}

    public void Unlock(Boolean withGem,Boolean isInitialized)
    {
        // The flag is cleared before DeckManager hears of the unlock, so it already sees an open
        // slot.
        mLock = false;
        DeckManager.Instance.DeckUnlock(this, withGem,isInitialized);
    }

    public void SetCard(WidgetData cardData,Boolean Automatic)
    {
        mCard = cardData;
        mCard.SetOrNotSetToDeck(true);
        DeckManager.DeckCardChange(this);
        // Only a manual placement plays the sound.
        if (!Automatic)
            SoundManager.PlaySetInDeck();
    }

    public void SetData(Int32 gemCost, Int32 unLockStage, Int32 deckNumber)
    {
        mGemCost = gemCost;
        mStageToUnlock = unLockStage;
        mDeckNumber = deckNumber;
    }

    public void Empty()
    {
        SoundManager.PlayRemoveCard();
        // Requires a card in the slot.
        mCard.SetOrNotSetToDeck(false);
        mCard = null;
       DeckManager.DeckEmpty(this);
    }

    public void SetUnLockAble(Boolean isUnlockable)
    {
        mUnLockable = isUnlockable;
    }
}
