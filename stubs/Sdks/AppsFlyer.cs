// Stand-in for the AppsFlyer Unity plugin v4 (global class AppsFlyer). The real SDK is not here:
// these are only the calls AnalyticsManager makes (on Android only). Each call is recorded in
// Events and printed as one line.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static readonly List<string> Events = new List<string>();

    public static void setAppsFlyerKey(string key)
    {
        Record("key " + key);
    }

    public static void setAppID(string appId)
    {
        Record("app id " + appId);
    }

    public static void init(string devKey)
    {
        Record("init " + devKey);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Record(eventName + " {" + string.Join(",", eventValues.Select(x => x.Key + "=" + x.Value)) + "}");
    }

    private static void Record(string text)
    {
        Events.Add(text);
        Console.WriteLine("[AppsFlyer] " + text);
    }
}
