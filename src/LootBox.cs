/*
 * Runs a loot box opening. Open fills a card list sized by the box type. Each tap collects the
 * last card in the list into the player's widgets and plays a short effect.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SelectedCard
{
    public WidgetType type;
    public int CradAmount;
}

public class LootBox : MonoBehaviour
{
    public lootBoxInfo mLootBoxInfo;
    public GameObject Effect;
    public UILootBoxCard LootCard;
    private Animator mAnimator;
    List<SelectedCard> mSelectedCards = new List<SelectedCard>();

    /// <summary>
    /// For each box type, sets how many card entries are drawn and how many cards each entry gives.
    /// Open uses this table only when mLootBoxInfo is not already set.
    /// </summary>
    private Dictionary<lootBoxType, lootBoxInfo> info = new Dictionary<lootBoxType, lootBoxInfo>()
        {
            {lootBoxType.Common, new lootBoxInfo(){NumberOfPicks = 2,NumberOfCardPerPick = 1}},
            {lootBoxType.Rare, new lootBoxInfo(){NumberOfPicks = 3,NumberOfCardPerPick = 2}},
            {lootBoxType.Epic, new lootBoxInfo(){NumberOfPicks = 3,NumberOfCardPerPick = 4}},
            {lootBoxType.Legendry, new lootBoxInfo(){NumberOfPicks = 4,NumberOfCardPerPick = 7}},
        };

    public int RemainingCards
    {
        get
        {
            return mSelectedCards.Count;
        }
    }

    public void Open(lootBoxType type)
    {
        if (mLootBoxInfo == null)
        {
            mLootBoxInfo = info[type];
        }
        if (this.mAnimator == null)
            this.mAnimator = GetComponent<Animator>();

        SetCards();

        gameObject.SetActive(true);
       
        mAnimator.SetTrigger( "Open" );

        SoundManager.PlayOpenLootBox();
    }

    //We Need To Close Lootbox
    public void Close()
    {
        if (this.mAnimator == null)
            this.mAnimator = GetComponent<Animator>();


     

        mAnimator.SetTrigger("Idle");

        Effect.SetActive( false );
        gameObject.SetActive( false );
    }

    void SetCards()
    {
        // Every box starts with an AllDamage entry worth NumberOfCardPerPick cards, so only
        // NumberOfPicks minus 1 entries come from CardPicker. For Rare that means two AllDamage
        // cards plus two picks.
        mSelectedCards.Add(new SelectedCard()
        {
            type = WidgetType.AllDamage,
            CradAmount = mLootBoxInfo.NumberOfCardPerPick
        });

        for (int i = 0; i < mLootBoxInfo.NumberOfPicks - 1; i++)
        {
            SelectedCard card = CardPicker.Instance.PickCard(mLootBoxInfo);
            // A pick whose type is already listed adds its amount to that entry instead of adding
            // a second entry, so the list can be shorter than NumberOfPicks.
            if (mSelectedCards.Exists( x => x.type == card.type ))
            {
                (mSelectedCards.FirstOrDefault( x => x.type == card.type )).CradAmount += card.CradAmount;
            }
            else
                mSelectedCards.Add(card);
        }
    }

    public SelectedCard Collect()
    {
        SoundManager.PlayGetCard();
        mAnimator.SetTrigger("Click");
        // Takes the last entry, so cards come out in reverse order and the AllDamage entry is
        // always collected last.
        SelectedCard card = mSelectedCards[mSelectedCards.Count - 1];
        WidgetManager.Instance.AddCardToWidget(card.type, card.CradAmount, false);
        mSelectedCards.Remove(card);

        StartCoroutine(Collecting());
        return card;
    }

    /// <summary>
    /// A tap on the open box collects and shows its next card; the tap after the last card closes
    /// the box and the loot view.
    /// </summary>
    public void OnClick()
    {
        if (RemainingCards > 0)
        {
            LootCard.Show(Collect());
            return;
        }
        LootCard.DontShow();
        Close();
        LootBoxManager.Instance.LootVeiwed();
    }

    IEnumerator Collecting()
    {
        Effect.SetActive( true );
        yield return new WaitForSeconds( 1.5f );
        Effect.SetActive( false );
    }


}

public class lootBoxInfo
{
    public int NumberOfPicks;   //Tedad Karthai Ke an Ra Entekhab Kardim
    public int NumberOfCardPerPick; //Tedad cartaie Ke az An dadeh shodeh
}
