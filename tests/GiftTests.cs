using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GiftTests
{
    /// <summary>A player at stage 4 (the gifts' threshold), saved for a restart on that data.</summary>
    static string SavedAtStage4()
    {
        using (var game = new TestHost())
        {
            game.Run("call GameManager.ChangeStage 4", "call GameManager.SaveGame");
            return game.DataPath;
        }
    }

    /// <summary>What the game printed to the console (the SDK and OpenURL lines) while running the command.</summary>
    static string Printed(Host game, string line)
    {
        var console = System.Console.Out;
        var printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        try { return game.Execute(line) + printed; }
        finally { System.Console.SetOut(console); }
    }

    static bool DailyButtonShown => Object.FindObjectOfType<MUIGiftManager>().DailyGiftButton.activeSelf;

    /// <summary>Moves the saved daily-gift claim back one day, as if the game were restarted tomorrow.</summary>
    static void ClaimedADayEarlier()
    {
        var snapshot = GameManager.DataStore.GetSnapshots(true)[0];
        var data = JSONConvert.ToDictionary(snapshot.Contents);
        var daily = (Dictionary<string, object>)((Dictionary<string, object>)data["Root"])["DailyGiftManager"];
        daily["LastEpochTime"] = (int)daily["LastEpochTime"] - 24 * 60 * 60;
        new DataSnapshot(snapshot.Version, snapshot.TimeStamp, JSONConvert.ToJson(data, true)).SaveLocal();
    }

    [Fact]
    public void TheDailyGiftIsClaimedOnceADayAndTheNextDayPaysDayTwo()
    {
        string data;
        using (var game = new TestHost())
        {
            // Day 1 is already on offer at stage 1, but its button waits for stage 4.
            Assert.Same(DailyGiftManager.Instance.Gifts[0], DailyGiftManager.Instance.CurrentGift);
            Assert.False(DailyButtonShown);
            game.Run("call GameManager.ChangeStage 4", "call GameManager.SaveGame");
            data = game.DataPath;
        }
        using (var game = new TestHost(data))
        {
            var gifts = DailyGiftManager.Instance.Gifts;
            Assert.Same(gifts[0], DailyGiftManager.Instance.CurrentGift);
            Assert.True(DailyButtonShown);
            var coins = Player.Coins.Coins;
            game.Run("call MUIGiftManager.DailyGift_OnClick", "call MUIDailyGiftWindow.Claim_OnClick", "wait 2");
            Assert.Equal((double)coins + gifts[0].CoinAmount, (double)Player.Coins.Coins, 3);
            Assert.Equal(GiftState.Claimed, gifts[0].State);
            Assert.False(DailyButtonShown);
            game.Run("quit");
        }

        // Restarted the same day: nothing is offered, and the window's claim button stays off.
        using (var game = new TestHost(data))
        {
            Assert.Null(DailyGiftManager.Instance.CurrentGift);
            Assert.False(DailyButtonShown);
            Assert.Equal(GiftState.Claimed, DailyGiftManager.Instance.Gifts[0].State);
            Assert.Contains("Next Reward", game.Run("call MUIManager.OpenDailyGift", "show"));
            Assert.False(Object.FindObjectOfType<MUIDailyGiftWindow>().ClaimButton.interactable);
            ClaimedADayEarlier();
        }

        // Restarted the next day: day 2 (5 gems) is on offer and pays.
        using (var game = new TestHost(data))
        {
            var gifts = DailyGiftManager.Instance.Gifts;
            Assert.Same(gifts[1], DailyGiftManager.Instance.CurrentGift);
            Assert.Equal(2, gifts[1].DayNumer);
            Assert.Equal(new[] { GiftState.Claimed, GiftState.Selected, GiftState.Waiting }, new[] { gifts[0].State, gifts[1].State, gifts[2].State });
            Assert.True(DailyButtonShown);
            var gems = Player.Gems.Gems;
            game.Run("call MUIGiftManager.DailyGift_OnClick", "call MUIDailyGiftWindow.Claim_OnClick", "wait 2");
            Assert.Equal(gems + 5, Player.Gems.Gems);
            Assert.Equal(GiftState.Claimed, gifts[1].State);
        }
    }

    [Fact]
    public void OnCafeBazaarTheInstagramGiftOpensItsPageAndPaysFiveGemsThenTelegramIsOffered()
    {
        var game = new Host(new HostOptions { DataPath = SavedAtStage4(), Seed = 1, Market = Markets.CafeBazzar });
        game.Boot();
        try
        {
            Assert.Equal(GiftType.InstaElrobexGift, GiftManager.Instance.CurrentGift.type);
            Assert.Contains("CountText: 5", game.Execute("show"));
            var gems = Player.Gems.Gems;
            Assert.Contains("OpenURL https://www.instagram.com/examplestudio/", Printed(game, "call MUIGiftManager.Cliam_OnClick"));
            game.Execute("wait 2");
            Assert.Equal(gems + 5, Player.Gems.Gems);
            Assert.DoesNotContain("CountText", game.Execute("show"));

            // The next menu (here after a language change) offers the Telegram gift instead.
            game.Execute("call Setting.ChangeLanguage Fa");
            Assert.Contains("ButtonText: دنبال کنید", game.Execute("wait 1") + game.Execute("show"));
            Assert.Equal(GiftType.TelegramElrobexGift, GiftManager.Instance.CurrentGift.type);
        }
        finally { game.Dispose(); }
    }

    [Fact]
    public void OnGooglePlayTheFreeGiftIsAVideoThatPaysItsGemsOnceWatched()
    {
        using (var game = new TestHost(SavedAtStage4()))
        {
            // The first menu prepares the FreeGem video; the next menu (a language change) offers it.
            game.Run("call Setting.ChangeLanguage Fa", "wait 1");
            var gift = GiftManager.Instance.CurrentGift;
            Assert.Equal(GiftType.VideoGift, gift.type);
            Assert.Contains("ButtonText: تماشاي ویدیو", game.Run("show"));
            var gems = Player.Gems.Gems;
            Assert.Contains("FreeGem_Show", Printed(game.Host, "call MUIGiftManager.Cliam_OnClick"));
            game.Run("wait 2");
            Assert.Equal(gems + gift.Amount, Player.Gems.Gems);
        }
    }
}
