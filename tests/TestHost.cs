using System;
using System.IO;

/// <summary>
/// A host on a data folder of its own, disposed with the test.
/// </summary>
public sealed class TestHost : IDisposable
{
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
