// Stand-in for the Adjust Unity SDK (namespace com.adjust.sdk). The real SDK is not here: these
// are only the calls AnalyticsManager makes. Each tracked event is recorded in Adjust.Events and
// printed as one line.
using System;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public string eventToken;
        public double revenue;
        public string currency;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public void setRevenue(double amount, string currency)
        {
            revenue = amount;
            this.currency = currency;
        }
    }

    public static class Adjust
    {
        public static readonly List<string> Events = new List<string>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            string text = adjustEvent.eventToken;
            if (adjustEvent.currency != null)
                text += FormattableString.Invariant($" revenue {adjustEvent.revenue} {adjustEvent.currency}");
            Events.Add(text);
            Console.WriteLine("[Adjust] " + text);
        }
    }
}
