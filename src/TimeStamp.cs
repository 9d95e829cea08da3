/*
 * Converts between DateTime and whole seconds since the Unix epoch. The From methods return UTC
 * times, and ToEpochTime converts its input to UTC first.
 */
using System;
using UnityEngine;

public static class TimeStamp
{
    //UTC.
    private static DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int ToEpochTime(this DateTime dateTime)
    {
        // The int cast drops fractional seconds.
        return (int)(dateTime.ToUniversalTime() - EPOCH).TotalSeconds;
    }

    public static System.DateTime FromEpochTime(int epochSeconds)
    {
        return EPOCH.AddSeconds(epochSeconds);
    }

    public static System.DateTime FromEpochTime(string epochSeconds)
    {
        return EPOCH.AddSeconds(double.Parse(epochSeconds));
    }

    public static int NowFromEpoch
    {
        get { return DateTime.Now.ToEpochTime(); }
    }
}
