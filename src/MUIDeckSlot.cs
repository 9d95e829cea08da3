/*
 * Shows one deck slot: its lock, unlock price, stage and the icon of the card it holds. Clicking
 * it offers a gem unlock when the slot is locked and unlockable, or empties it when it holds a
 * card.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIDeckSlot : MonoBehaviour
{
    public GameObject LockOverlay;
    public Text GemText;
    public Text StageText;
    public Image IconeOfWidget;
    public GameObject BuyLayout;

    Deck mDeckData;

    public bool Lock { get { return mDeckData.Lock; } }
    public bool IsEmpty { get { return mDeckData.Card == null; } }

    public void SetData(Deck deckData) {
        mDeckData = deckData;
        StageText.text = (Setting.Instance.CurrentLanguage == Language.En ?"Stage " :" مرحله ") + mDeckData.StageToUnlock.ToString();
        GemText.text = mDeckData.GemCost.ToString();
        Referesh();
    }

    public void Referesh() {
        BuyLayout.SetActive(mDeckData.UnLockable);
        LockOverlay.SetActive(Lock);
        // An empty slot clears and hides the icon, so no earlier sprite stays visible.
        IconeOfWidget.sprite = IsEmpty ? null : mDeckData.Card.Image;
        IconeOfWidget.enabled = !IsEmpty;
    }
    public void Deck_OnClick() {
        // The two checks are independent, so one click may both ask to unlock and empty the slot.
        if (Lock && mDeckData.UnLockable)
        {
            DialogBox.Show(DialogType.Question, "Are you sure to unlock this Slot?", "آیا می خواهید این جایگاه را باز کنید؟", () => { Unlock(); });
        }

        if (!IsEmpty)
        {
            Remove();
        }
    }
    void Unlock() {
        // Runs only after the player confirms the dialog, and the deck is unlocked only when the
        // gem payment succeeds.
        if (Player.Pay(Currency.GemSack(mDeckData.GemCost)))
            mDeckData.Unlock(true, false);
    }
    void Remove() {
        mDeckData.Empty();
    }
}
