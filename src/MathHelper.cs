/*
 * Formats durations given in seconds as clock-style text and inserts thousands separators into
 * integers. Both time methods split the seconds into hours, minutes and seconds by division and
 * remainder. They then choose the shortest format whose leading unit is nonzero: one marks minutes
 * and seconds with ' and ", the other uses colons.
 */
using UnityEngine;

public static class MathHelper
{
    /// <summary>
    /// 得到时间字符串。
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string GetTimeString(float totalSeconds)
    {
        int hour = 0, minute = 0, second = 0;
        if (totalSeconds >= 3600)
        {
            hour = (int)(totalSeconds / 3600);
            // The remainder keeps the fraction, but the cast to int below truncates it, so 3725.9
            // seconds gives 1:02':05".
            totalSeconds %= 3600;
        }
        if (totalSeconds >= 60)
        {
            minute = (int)(totalSeconds / 60);
            totalSeconds %= 60;
        }
        second = (int)totalSeconds;

        if (hour > 0)
        {// 需要显示小时。
            return string.Format("{0}:{1:00}':{2:00}\"", hour, minute, second);
        }
        else if (minute > 0)
        {// 不需要显示小时。
            // Minutes are zero-padded here too, so 125 seconds gives 02'05".
            return string.Format("{0:00}':{1:00}\"", minute, second);
        }
        else
        {
            // Fractions are dropped, so 45.7 gives 45", and negative input skips both branches and
            // lands here.
            return string.Format("{0}\"", second);
        }
    }

    /// <summary>
    /// 得到时间字符串。
    /// </summary>
    /// <param name="totalSeconds"></param>
    /// <returns></returns>
    public static string GetTimeStringWithoutTicks(float totalSeconds)
    {
        int hour = 0, minute = 0, second = 0;
        if (totalSeconds >= 3600)
        {
            hour = (int)(totalSeconds / 3600);
            totalSeconds %= 3600;
        }
        if (totalSeconds >= 60)
        {
            minute = (int)(totalSeconds / 60);
            totalSeconds %= 60;
        }
        second = (int)totalSeconds;

        if (hour > 0)
        {// 需要显示小时。
            return string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
        }
        else if (minute > 0)
        {// 不需要显示小时。
            // Unlike GetTimeString, the minute is not padded, so 125 seconds gives 2:05.
            return string.Format("{0}:{1:00}", minute, second);
        }
        else
        {
            return string.Format("{0}", second);
        }
    }

    public static string NumberSpilit(int worth)
    {
        string strTotalWealthData = worth.ToString();
        // For negatives the minus sign takes index 0, so no comma goes right after it: -123456
        // gets a comma at index 4 and stops, giving -123,456.
        int minIndex = worth < 0 ? 2 : 1;
        // Inserting from the right keeps the lower indices valid, so 1234567 gets commas at 4 then
        // 1, giving 1,234,567.
        for (int i = strTotalWealthData.Length - 3; i >= minIndex; i -= 3)
        {
            strTotalWealthData = strTotalWealthData.Insert(i, ",");
        }
        return strTotalWealthData;
    }

}
