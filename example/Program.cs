// The example host's entry: options, boot, then one command per line from standard input.
using System;
using System.Globalization;

static class Program
{
    /// <summary>
    /// The exit codes are 0 for a normal run or help, and 2 for any bad option.
    /// </summary>
    const string Usage = "usage: example [--data DIR] [--seed N] [--debug] [--market GooglePlay|CafeBazzar]";

    static int Main(string[] args)
    {
        // Output goes to the console, so each command's echo and reply print as the command runs.
        var options = new HostOptions { Output = Console.Out };
        for (int i = 0; i < args.Length; i++)
        {
            // Next consumes the following argument by advancing i. A missing value throws, which
            // is caught below and exits with 2.
            string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
            try
            {
                switch (args[i])
                {
                    case "--data": options.DataPath = Next(); break;
                    case "--seed": options.Seed = int.Parse(Next(), CultureInfo.InvariantCulture); break;
                    case "--debug": options.Debug = true; break;
                    case "--market":
                        string m = Next();
                        // Market names match case-insensitively. Any other name exits with 2
                        // before a Host exists, so Host's constructor never sees a refused market.
                        if (m.Equals("GooglePlay", StringComparison.OrdinalIgnoreCase)) options.Market = Markets.GooglePlay;
                        else if (m.Equals("CafeBazzar", StringComparison.OrdinalIgnoreCase)) options.Market = Markets.CafeBazzar;
                        else { Console.Error.WriteLine($"market '{m}' is not played here: use GooglePlay or CafeBazzar"); return 2; }
                        break;
                    case "-h": case "--help": Console.WriteLine(Usage); return 0;
                    default: Console.Error.WriteLine("unknown option " + args[i] + "\n" + Usage); return 2;
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e.Message + "\n" + Usage); return 2; }
        }

        // The using declaration disposes the host when Main returns, so the scenes' objects are
        // destroyed and the static events cleared.
        using var host = new Host(options);
        host.Boot();
        Console.WriteLine($"[host] booted: scene {Host.ActiveScene}; type commands ({Host.Commands})");
        string line;
        // Reading stops on quit or at the end of standard input.
        while (!host.HasQuit && (line = Console.ReadLine()) != null)
            host.Execute(line);
        return 0;
    }
}
