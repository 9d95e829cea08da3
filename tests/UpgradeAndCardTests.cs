using UnityEngine;
using Xunit;

public class UpgradeAndCardTests
{
    /// <summary>The deck slot at that place in the Gadgets panel's slot row.</summary>
    static MUIDeckSlot Slot(int index) =>
        Object.FindObjectOfType<MUIDeckManager>().ContentsParrent.GetChild(index).GetComponent<MUIDeckSlot>();

    static MUIGunCard MainGunCard() => MUIGunPanel.Instance.ContentParrent.GetChild(0).GetComponent<MUIGunCard>();

    [Fact]
    public void AnUpgradePaysAndLevelsTheGun()
    {
        using (var game = new TestHost())
        {
            TestHost.SetCoins(100);
            TestHost.SetGems(0);
            var gun = GunManager.Instance.MainGun;
            double cost = gun.BasicData.CostForUpgrade().Coins;
            MainGunCard().Button_OnClick();

            Assert.Equal(2, gun.BasicData.Level);
            Assert.Equal(100 - cost, (double)Player.Coins.Coins);
            Assert.Contains("LevelText: LVL 2", game.Run("show"));
        }
    }

    [Fact]
    public void TooFewCoinsForAnUpgradeOrAPerkChangeNothing()
    {
        using (var game = new TestHost())
        {
            TestHost.SetCoins(0);
            TestHost.SetGems(0);
            var gun = GunManager.Instance.MainGun;
            var perk = PerkManager.Perks[0];
            MainGunCard().Button_OnClick();
            string shown = game.Run("call MUIPerkButton.UpgardBuy_Onclick", "show");

            Assert.Contains("AlertText: Not Enough Coins", shown);
            Assert.Equal(1, gun.BasicData.Level);
            Assert.Equal(1, perk.Level);
        }
    }

    [Fact]
    public void ALevelUpAddsItsLootBoxAndTheGems()
    {
        using (var game = new TestHost())
        {
            TestHost.SetCoins(0);
            TestHost.SetGems(15);
            int level = LevelUpManager.Level;   // static: a level reached in an earlier host stays
            // A coin pack's pop-up is up when the level-up comes: it closes by itself, and the
            // level-up's pop-up then waits for its box to be claimed; the gem drop lands.
            game.Run("call MUIShopCard#4.Buy_OnClick", "wait 0.2");
            Player.AddStars(LevelUpManager.NextLevelStars - LevelUpManager.RemainingStars);
            game.Run("wait 6");

            Assert.Equal(level + 1, LevelUpManager.Level);
            Assert.Equal(15 - 10 + 5 + level, Player.Gems.Gems);
            var box = Object.FindObjectOfType<LevelUpManager>().NextLootBox(level + 1);
            Assert.Equal(new[] { box }, AvailableLootBoxManager.Instance.UnClaimedLootBox);
            string shown = game.Run("show");
            Assert.Contains("Unclaimed: 1", shown);
            Assert.Contains("You Reached Level " + (level + 1), shown);

            game.Run("call UIBigReward.Reward_OnClick");
            Assert.Empty(AvailableLootBoxManager.Instance.UnClaimedLootBox);
            Assert.True(LootBoxManager.Instance.Boxes[(int)box].gameObject.activeSelf);
        }
    }

    [Fact]
    public void ARareBoxsCardsReachWidgetManagerAndLevelAWidget()
    {
        using (var game = new TestHost())
        {
            LootBoxManager.Instance.CreateNew(lootBoxType.Rare);
            var box = LootBoxManager.Instance.Boxes[(int)lootBoxType.Rare];
            int cards = 0;
            while (box.RemainingCards > 0)
            {
                game.Run("call LootBox.OnClick");
                cards += int.Parse(box.LootCard.CardNumber.text.Substring(1));
            }
            game.Run("call LootBox.OnClick");   // the tap after the last card closes the box

            // The fixed AllDamage card and two picks, two cards each.
            Assert.Equal(6, cards);
            Assert.Equal(2, WidgetManager.GetWidgetData(WidgetType.AllDamage).Level);
            Assert.False(box.gameObject.activeSelf);
            Assert.False(box.LootCard.gameObject.activeSelf);
            Assert.False(LootBoxManager.Instance.LootCamera.activeSelf);
        }
    }

    [Fact]
    public void ADeckSlotUnlockPaysGemsAndTooFewGemsLeaveTheNextLocked()
    {
        using (var game = new TestHost())
        {
            TestHost.SetCoins(0);
            TestHost.SetGems(15);
            var decks = DeckManager.Instance.Decks;
            Slot(3).Deck_OnClick();   // the first paid slot: 10 gems
            game.Run("call UIDialogBox.Ok_OnClick");

            Assert.False(decks[3].Lock);
            Assert.Equal(5, Player.Gems.Gems);

            Slot(4).Deck_OnClick();   // 20 gems
            string shown = game.Run("call UIDialogBox.Ok_OnClick", "show");

            Assert.Contains("AlertText: Not Enough Gem", shown);
            Assert.True(decks[4].Lock);
            Assert.Equal(5, Player.Gems.Gems);
        }
    }

    [Fact]
    public void UsingACardFromItsInfoTellsWhenItIsHeldOrTheDeckIsFull()
    {
        using (var game = new TestHost())
        {
            // A card never collected is locked: Use leaves the deck as it is.
            var info = MUICardWindow.Instance.CardInfo;
            info.OpenInfoWindow(WidgetManager.GetWidgetData(WidgetType.HealthRegeneration));
            info.Use_Onclick();
            // New cards fill the two free slots beside the starting card; the third waits.
            game.Run("call WidgetManager.AddCardToWidget Health 1 false", "call WidgetManager.AddCardToWidget CoinMultiplier 1 false",
                "call WidgetManager.AddCardToWidget Sheild 1 false");
            Assert.Contains(DeckManager.Instance.Decks, d => d.Card == WidgetManager.GetWidgetData(WidgetType.CoinMultiplier));

            // Held in a later slot, a card is not placed again in a slot emptied before it.
            Slot(0).Deck_OnClick();
            info.OpenInfoWindow(WidgetManager.GetWidgetData(WidgetType.Health));
            info.Use_Onclick();
            Assert.Contains("AlertText: Card Is Already In Deck", game.Run("show"));
            Assert.True(DeckManager.Instance.Decks[0].IsEmpty);
            info.OpenInfoWindow(WidgetManager.GetWidgetData(WidgetType.AllDamage));
            info.Use_Onclick();

            info.OpenInfoWindow(WidgetManager.GetWidgetData(WidgetType.Sheild));
            info.Use_Onclick();
            Assert.Contains("AlertText: Your Deck Is Full!", game.Run("show"));
            Assert.DoesNotContain(DeckManager.Instance.Decks, d => d.Card == WidgetManager.GetWidgetData(WidgetType.Sheild));
        }
    }
}
