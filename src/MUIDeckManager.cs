/*
 * Creates one slot view per deck from the deck manager and sizes the horizontal content to fit
 * them. Every slot is refreshed whenever a deck's card changes, a deck is emptied, or a deck is
 * unlocked with or without gems. The handlers added in Start are removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIDeckManager : MonoBehaviour
{
    public MUIDeckSlot SlotPrefab;
    public Transform ContentsParrent;

    List<MUIDeckSlot> mSlots = new List<MUIDeckSlot>();

    // Use this for initialization
    void Start ()
    {
        foreach (var deck in DeckManager.Instance.Decks)
        {
            var newSlot = Instantiate(SlotPrefab, ContentsParrent);
            newSlot.SetData(deck);
            mSlots.Add(newSlot);
        }
        var layout = ContentsParrent.GetComponent<GridLayoutGroup>();
        // Width is one cell plus spacing per slot, plus left and right padding. For example, 4
        // slots with cells of 100, spacing of 10 and padding of 5 on each side give 450; the
        // height is one cell.
        ContentsParrent.GetComponent<RectTransform>().sizeDelta = new Vector2((layout.cellSize.x + layout.spacing.x) * mSlots.Count + layout.padding.right + layout.padding.left, layout.cellSize.y);

        DeckManager.OnDeckCardChanged += OnDeckContentChanged;
        DeckManager.OnDeckEmpty += OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithGem += OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithoutGem += OnDeckContentChanged;
    }

    /// <summary>
    /// The deck argument is ignored, and all slots redraw.
    /// </summary>
    void OnDeckContentChanged(Deck deck) {
        foreach (var slot in mSlots)
        {
            slot.Referesh();
        }
    }
    void OnDestroy() {
        DeckManager.OnDeckCardChanged -= OnDeckContentChanged;
        DeckManager.OnDeckEmpty -= OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithGem -= OnDeckContentChanged;
        DeckManager.OnDeckUnlockWithoutGem -= OnDeckContentChanged;
    }
}
