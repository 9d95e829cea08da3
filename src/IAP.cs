/*
 * Describes one gem pack for sale: Buy passes it to IAPManager, which later calls Claim to credit
 * the decoded gem count. Cost and CostString choose dollar or toman pricing based on the current
 * market.
 */
using System;
using UnityEngine;
using Sdkbox;

[Serializable]
public class IAP{
    public string Name;
    public string Key;
    public Sprite Icone;
    public int GemAmount;
    public float DollorCost;
    public float ToomanCost;

    public void Buy()
    {
        IAPManager.Instance.BuyInApp( this );

    }

    public void Claim()
    {
        Player.AddCredit(Currency.GemSack(GetRewardAmount()));
    }

    public int GetRewardAmount()
    {
        // Assumes SetData has already run, so GemAmount holds the SecureInt form that Decrypt
        // turns back into the plain count.
        return SecureInt.Decrypt(this.GemAmount);
    }

    public void SetData()
    {
        this.GemAmount = SecureInt.Encrypt(GemAmount);
    }

    public float Cost()
    {
        return MarketManager.Instance.CurrentMarket == Markets.GooglePlay ? this.DollorCost : this.ToomanCost;
    }

    public string CostString()
    {
        
        bool isEnglish = Setting.Instance.CurrentLanguage == Language.En;
        bool inGoolge = MarketManager.Instance.CurrentMarket == Markets.GooglePlay;

        return inGoolge ? DollorCost + " $" : isEnglish ? ToomanCost + " IRT" : ToomanCost + "تومان ";
    }
}
