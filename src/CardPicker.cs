/*
 * Picks random reward cards for loot boxes from the widget types that are not yet at max level.
 * The candidate list is rebuilt at Start and after every pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardPicker : MonoBehaviour {

    private static CardPicker mInstance;

    private List<WidgetType> mCards = new List<WidgetType>();

    public static CardPicker Instance {
        get { return mInstance; }
    }
    void Awake() {
        mInstance = this;
    }

    public SelectedCard PickCard(lootBoxInfo info) {
        WidgetType type = TypeOfCard();
        SetAvailableCard();
        // Integer division happens before RoundToInt, so the multiplier steps up every 20 stages:
        // stages 1 to 20 give 1, and stage 45 gives 1 + 44/20 = 3.
        return new SelectedCard() { type = type, CradAmount = info.NumberOfCardPerPick * (1+Mathf.RoundToInt((Player.Instance.StageNumber-1) / 20))};
    }

    private WidgetType TypeOfCard() {        
        // mCards must not be empty here, because Random.Range(0, 0) returns 0 and indexing an
        // empty list throws.
        return mCards[UnityEngine.Random.Range(0, mCards.Count)];
    }

    public void Start() {
        SetAvailableCard();
    }

    public void SetAvailableCard() {
        mCards.Clear();
        foreach (WidgetData card in WidgetManager.Instance.WidgetsData) {
            if (!card.isMaxLevel) {
                mCards.Add(card.Type);
            }
        }
    }
}
