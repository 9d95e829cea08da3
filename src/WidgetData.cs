using System;
using UnityEngine;

/// <summary>
/// One widget (gadget) card: its inspector data, its level and the cards collected toward the
/// next level. Level 0 is a locked card; the first card unlocks level 1, and every later level
/// needs twice the current level in cards, so level 3 needs 6 more cards to reach level 4.
/// </summary>
[Serializable]
public class WidgetData
{
    public string Name;
    public WidgetType Type;
    public Sprite Image;
    [Multiline]
    public string EnDescription;
    [Multiline]
    public string FaDescription;
    public Widget WidgetOfData;
    public int MaxLevel = 10;

    private int mLevel;
    private int mCards;
    private bool mInDeck;

    public int Level { get { return mLevel; } }

    public bool isMaxLevel { get { return mLevel >= MaxLevel; } }

    public bool IsInDeck { get { return mInDeck; } }

    /// <summary>
    /// Cards collected since the last level up.
    /// </summary>
    public int RemainingCard()
    {
        return mCards;
    }

    public int CardForNextLevel()
    {
        return mLevel == 0 ? 1 : 2 * mLevel;
    }

    /// <summary>
    /// Levels up as far as the cards reach. Cards beyond the maximum level are dropped.
    /// </summary>
    public void AddCards(int amount)
    {
        mCards += amount;
        while (!isMaxLevel && mCards >= CardForNextLevel())
        {
            mCards -= CardForNextLevel();
            mLevel++;
        }

        if (isMaxLevel)
            mCards = 0;

        RefreshWidget();
    }

    /// <summary>
    /// Restores a saved level and card count; WidgetManager tells the widget once loading is done.
    /// </summary>
    public void SetData(int level, int cards)
    {
        mLevel = Mathf.Clamp(level, 0, MaxLevel);
        mCards = isMaxLevel ? 0 : Mathf.Max(cards, 0);
    }

    /// <summary>
    /// Called by Deck when the card is placed in a slot or taken out; only a card in the deck
    /// puts its widget to work.
    /// </summary>
    public void SetOrNotSetToDeck(bool inDeck)
    {
        mInDeck = inDeck;
        RefreshWidget();
    }

    public void RefreshWidget()
    {
        if (WidgetOfData != null)
            WidgetOfData.DataChanged(this);
    }
}
