/*
 * Each test presses a shop card's buy button directly and then reads gems, coins, the alert and
 * the loading overlay. A gem pack is paid through the Sdkbox.IAP object, and it answers only after
 * the app loses and regains focus. Whether it answers paid or failed depends on AnswerPaid. Coin
 * packs and boxes are paid in gems at once.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>The shop card at that place under the shop window's gem, coin or box row.</summary>
    static MUIShopCard Card(System.Func<MUIShopWindow, Transform> row, int index) =>
        row(Object.FindObjectOfType<MUIShopWindow>()).GetChild(index).GetComponent<MUIShopCard>();

    [Fact]
    public void AnUnpaidGemPackEndsFailedWithTheAlertAndNoGems()
    {
        using (var game = new TestHost())
        {
            // Gems are set to a known 15, so the assertions do not depend on what earlier tests
            // left in the wallet.
            TestHost.SetGems(15);
            Card(w => w.GemsParent, 0).Buy_OnClick();
            // A gem pack shows the loading overlay until the purchase answer arrives.
            Assert.True(Loading.Instance.Actived);
            // Losing and regaining focus stands for a trip to the store; with AnswerPaid unset,
            // the answer comes back failed.
            string shown = game.Run("focus false", "focus true", "wait 6", "show");

            Assert.Contains("AlertText: Purcheses Failed", shown);
            Assert.False(Loading.Instance.Actived);
            Assert.Equal(15, Player.Gems.Gems);
        }
    }

    [Fact]
    public void APaidAnswerCreditsThePackWhenTheAppHasFocusAgain()
    {
        using (var game = new TestHost())
        {
            TestHost.SetGems(15);
            int shown = 0;
            RewardShowingManager.OnRewardShowCallBack += (image, number, amount) => shown = amount;
            // With AnswerPaid set, the next answer reports the purchase as paid.
            Object.FindObjectOfType<Sdkbox.IAP>().AnswerPaid = true;
            Card(w => w.GemsParent, 1).Buy_OnClick();   // 550 gems
            // Nothing is credited until the app has focus again.
            Assert.Equal(15, Player.Gems.Gems);
            game.Run("focus false", "focus true", "wait 6");

            // 15 gems to begin with plus the 550-gem pack gives 565.
            Assert.Equal(565, Player.Gems.Gems);
            // The reward display receives the pack's amount.
            Assert.Equal(550, shown);
        }
    }

    [Fact]
    public void ACoinPackTakesItsGemsAndPaysCoinsForTheStage()
    {
        using (var game = new TestHost())
        {
            TestHost.SetGems(15);
            TestHost.SetCoins(0);
            var card = Card(w => w.CoinsParent, 0);   // 10 gems for 10 x the stage's gold
            Assert.Equal("10", card.CostText.text);
            card.Buy_OnClick();

            // The 10-gem cost comes off the 15 gems at once, leaving 5.
            Assert.Equal(5, Player.Gems.Gems);
            // Coins start at 0, so the wallet holds exactly the pack's 10 × StageGold.
            Assert.Equal(10 * GameManager.Instance.CurrentStage.StageGold, (double)Player.Coins.Coins);
        }
    }

    [Fact]
    public void TooFewGemsForABoxBuyNothing()
    {
        using (var game = new TestHost())
        {
            TestHost.SetGems(15);
            bool opened = false;
            LootBoxManager.OnLootBoxOpend += box => opened = true;
            Card(w => w.BoxesParent, 0).Buy_OnClick();   // a common box: 20 gems
            string shown = game.Run("show");

            Assert.Contains("AlertText: Not Enough Gem", shown);
            // The box-opened event never ran.
            Assert.False(opened);
            Assert.Equal(15, Player.Gems.Gems);
        }
    }
}
