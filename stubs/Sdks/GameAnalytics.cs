// Stand-in for the GameAnalytics Unity SDK (namespace GameAnalyticsSDK). The real SDK is not here:
// these are only the calls AnalyticsManager makes. Each call is recorded in Events and printed as
// one line.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start, Complete
    }

    public enum GAResourceFlowType
    {
        Source, Sink
    }

    public static class GameAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void Initialize()
        {
            Record("initialize");
        }

        public static void NewDesignEvent(string eventName)
        {
            Record("design " + eventName);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Record(FormattableString.Invariant($"business {amount} {currency} {itemType} {itemId} {cartType}"));
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Record("progression " + progressionStatus + " " + progression01);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record(FormattableString.Invariant($"resource {flowType} {amount} {currency} {itemType} {itemId}"));
        }

        private static void Record(string text)
        {
            Events.Add(text);
            Console.WriteLine("[GameAnalytics] " + text);
        }
    }
}
