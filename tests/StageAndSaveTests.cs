/*
 * The tests save and reload progress across two hosts on one data folder, win and lose stages, and
 * check how rewards are paid. SavedForms turns each data client of GameManager.DataStore into a
 * JSON string, so two snapshots can be compared client by client. One test changes TZ for the
 * process, and a finally block puts it back. Another writes broken files into the DataStore folder
 * to test how loading copes with them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class StageAndSaveTests
{
    /// <summary>Each data client's saved form, by its node name.</summary>
    static Dictionary<string, string> SavedForms()
    {
        var result = new Dictionary<string, string>();
        foreach (var node in GameManager.DataStore.Nodes)
        {
            var data = new Dictionary<string, object>();
            // Each client writes its own fields into the dictionary it is given.
            node.Client.SaveData(ref data);
            // Each client's data becomes one string, so a whole client can be compared with a
            // single Assert.Equal.
            result[node.Name] = JSONConvert.ToJson(data, false);
        }
        return result;
    }

    [Fact]
    public void ProgressSavedOnExitComesBackAtTheNextStart()
    {
        string data;
        Dictionary<string, string> saved;
        double coins;
        using (var game = new TestHost())
        {
            data = game.DataPath;
            Player.AddCredit(Currency.CoinSack(100));
            // The bought main-gun upgrade takes the gun to level 2, which the next asserts check.
            game.Run("call MUIGunCard.Button_OnClick", "call GameManager.ChangeStage 3", "wait 1");
            // Two unclaimed boxes: the newer one is still claimed first after the restart.
            AvailableLootBoxManager.Instance.AddLootBox(lootBoxType.Common);
            AvailableLootBoxManager.Instance.AddLootBox(lootBoxType.Epic);
            Assert.Equal(2, GunManager.Instance.MainGun.BasicData.Level);
            saved = SavedForms();
            coins = Player.Coins.Coins;

            // No on the exit dialog keeps the game running; OK quits, saving on the way out.
            game.Run("key Escape", "call UIDialogBox.CloseWindow");
            Assert.False(game.Host.HasQuit);
            string quit = game.Run("key Escape", "call UIDialogBox.Ok_OnClick");
            Assert.Contains("the app quit", quit);
        }
        // Files are named 1.0.0, followed by a stamp; files.Max() takes the greatest name, which
        // the test treats as the latest snapshot.
        var files = Directory.GetFiles(Path.Combine(data, "DataStore"), "1.0.0,*.data");
        Assert.NotEmpty(files);
        Assert.DoesNotContain("\"Coins\"", File.ReadAllText(files.Max()));   // written encrypted

        // Changing the in-memory wallet before the restart means a match in coins can only come
        // from the saved file.
        Player.AddCredit(Currency.CoinSack(500));   // the wallet must come from the file, not memory
        using (var game = new TestHost(data))
        {
            string screen = game.Run("wait 2", "show");
            Assert.Contains("LevelText: STAGE 3", screen);
            Assert.Contains("LevelText: LVL 2", screen);
            Assert.Equal(coins, (double)Player.Coins.Coins);
            Assert.Equal(2, Player.Instance.GamePlayed);   // one more start
            var loaded = SavedForms();
            // Player is left out because its GamePlayed count went up with the new start.
            foreach (var client in saved.Keys.Where(k => k != "Player"))
                Assert.Equal(saved[client], loaded[client]);
        }
    }

    [Fact]
    public void SavedClaimTimesAreEpochSecondsInAnyTimeZone()
    {
        string zone = System.Environment.GetEnvironmentVariable("TZ");
        System.Environment.SetEnvironmentVariable("TZ", "Asia/Tehran");   // UTC+3:30
        // The cached local zone is cleared so that the new TZ takes effect inside the process.
        System.TimeZoneInfo.ClearCachedData();
        try
        {
            using (var game = new TestHost())
            {
                var daily = new Dictionary<string, object>();
                DailyGiftManager.Instance.SaveData(ref daily);   // a new player's claim time is now
                long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // A value taken from local time instead of UTC would be 12600 seconds off here and
                // fall outside this 60-second window.
                Assert.InRange((int)daily["LastEpochTime"], now - 60, now);
            }
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("TZ", zone);
            // The old zone is put back and the cache cleared again, so later tests run in the
            // usual zone.
            System.TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void UnreadableSnapshotsArePassedOverOrLoadTheDefaults()
    {
        string data;
        using (var game = new TestHost())
        {
            data = game.DataPath;
            game.Run("call GameManager.ChangeStage 4", "quit");
        }
        string store = Path.Combine(data, "DataStore");
        // A file not named like a snapshot is ignored, so stage 4 still loads.
        File.WriteAllText(Path.Combine(store, "notasnapshot.data"), "x");
        using (var game = new TestHost(data))
            Assert.Equal(4, Player.Instance.StageNumber);

        // The newest snapshot does not decrypt: the defaults load.
        File.WriteAllText(Path.Combine(store, "1.0.0,20990101000000.data"), "not encrypted");
        using (var game = new TestHost(data))
            Assert.Equal(1, Player.Instance.StageNumber);
    }

    [Fact]
    public void StageOneWonPaysItsRewardInTheMenuAndMovesToStageTwo()
    {
        // A fixed seed makes the enemies and drops repeat, so the win and loss within their waits
        // are reproducible.
        using (var game = new TestHost(seed: 1))
        {
            double coins = Player.Coins.Coins;
            int stars = Player.Stars;
            game.Run(TestHost.StartStageOne);
            string end = game.Run("wait 35", "show");
            Assert.Equal(GameState.Win, GamePlayManager.Instance.CurrentGameState);
            Assert.Contains("Result: YOU WIN", end);
            Assert.True(EnemyManager.Instance.EnemyKilled.Count > 0);

            string menu = game.Run("call GUIEndGameMenu.Continue_OnClick", "wait 8", "show");
            Assert.Contains("scene: MainMenu", menu);
            Assert.Contains("LevelText: STAGE 2", menu);
            Assert.Equal(2, Player.Instance.StageNumber);
            // The wallet must grow by more than the first stage's 50 coins, because drops add to
            // it.
            Assert.True(Player.Coins.Coins > coins + 50);   // the first stage's 50 and the drops
            Assert.True(Player.Stars > stars);
        }
    }

    [Fact]
    public void ALostStageShowsTheDefeatAndKeepsTheStage()
    {
        using (var game = new TestHost(seed: 1))
        {
            // No touch is made, so the gun never fires and the enemies bring the base down within
            // 40 seconds.
            string end = game.Run("call GameManager.ChangeStage 2", "call MUIManager.Start_OnClick", "wait 40", "show");
            Assert.Equal(GameState.Loss, GamePlayManager.Instance.CurrentGameState);
            Assert.Equal(0, (double)GamePlayManager.Instance.BaseCurrentHealth);
            Assert.Contains("Result: GAME OVER", end);

            string menu = game.Run("call GUIEndGameMenu.Continue_OnClick", "wait 8", "show");
            Assert.Contains("LevelText: STAGE 2", menu);
            // A loss keeps the player on the stage that was lost.
            Assert.Equal(2, Player.Instance.StageNumber);
        }
    }

    [Fact]
    public void DroppedCoinsGetTheGoldBoostOnce()
    {
        using (var game = new TestHost())
        {
            double total = 0;
            game.Run(TestHost.StartStageOne);
            game.Run("wait 1.5");
            GamePlayManager.OnGameCoinChanged += (current, last) => total = current;
            // A 100 boost doubles the 10 dropped coins to 20; if the boost were applied twice, the
            // total would be 40.
            game.Run("call GamePlayManager.ChangeGoldBoost 100", "call GamePlayManager.AddCoin 10 0,0,0", "wait 1.2");
            // The game is still in the Start state, so no enemy kill added coins to the total.
            Assert.Equal(GameState.Start, GamePlayManager.Instance.CurrentGameState);   // no enemy yet
            Assert.Equal(20, total);
        }
    }
}
