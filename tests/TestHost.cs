using System;
using System.IO;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A host on a data folder of its own, disposed with the test.
/// </summary>
public sealed class TestHost : IDisposable
{
    /// <summary>
    /// A new player's first stage: its Shooting tutorial pauses the game until clicked through.
    /// </summary>
    public static readonly string[] StartStageOne =
        { "call MUIManager.Start_OnClick", "wait 2", "click SkipOverLay", "wait 1.5", "click SkipOverLay" };

    /// <summary>
    /// The wallet is static and outlives a host: these empty it, then give exactly this many.
    /// </summary>
    public static void SetCoins(int coins)
    {
        Player.Pay(Currency.CoinSack(Player.Coins.Coins));
        Player.AddCredit(Currency.CoinSack(coins));
    }

    public static void SetGems(int gems)
    {
        Player.Pay(Currency.GemSack(Player.Gems.Gems));
        Player.AddCredit(Currency.GemSack(gems));
    }

    public readonly Host Host;
    public readonly string DataPath;

    public TestHost(string dataPath = null, int seed = 1, bool debug = false)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host = new Host(new HostOptions { DataPath = DataPath, Seed = seed, Debug = debug });
        Host.Boot();
    }

    public string Run(params string[] lines)
    {
        string output = "";
        foreach (var line in lines)
            output += Host.Execute(line);
        return output;
    }

    public void Dispose()
    {
        Host.Dispose();
    }
}
