/*
 * Mirrors debug and error messages to Unity's console and, once the singleton instance exists, to
 * a UI Text showing the latest LogLimit lines. The static d and e methods write through Debug
 * first and then call ShowOnText, which appends to mLogs, drops the oldest entries and rebuilds
 * the whole text. df and ef run string.Format before passing the result on.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 根据LogLimit，只保留这么多条日志信息。默认为20。
/// </summary>
public class Log : Singleton<Log>, IUndestructible
{
    public Text OutputText;
    private List<string> mLogs = new List<string>();
    public int LogLimit = 20;
    private void ShowOnText(string strLog)
    {
        // While OutputText is unset, messages are not stored, so only later messages appear once
        // it is assigned.
        if (OutputText == null)
        {
            return;
        }

        // 添加日志。
        mLogs.Add(strLog);

        // 检测最大数量。
        while (mLogs.Count > LogLimit)
        {
            // Removing from the front drops the oldest entries, so with LogLimit 20 the 21st
            // message pushes out the first.
            mLogs.RemoveAt(0);
        }

        // 显示日志.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < mLogs.Count; i++)
        {
            sb.AppendLine(mLogs[i]);
        }
        OutputText.text = sb.ToString();
    }

    public static void d(object log)
    {
        Debug.Log(log);

        // 输出到界面上。
        if (InstanceAcquired)
        {
            Log.Instance.ShowOnText(log.ToString());
        }
    }

    /// <summary>
    /// debug format。
    /// </summary>
    /// <param name="log"></param>
    /// <param name="args"></param>
    public static void df(string log, params object[] args)
    {
        d(string.Format(log, args));
    }

    public static void e(object log)
    {
        Debug.LogError(log);

        // 输出到界面上。
        if (InstanceAcquired)
        {
            Log.Instance.ShowOnText(log.ToString());
        }
    }

    /// <summary>
    /// error format。
    /// </summary>
    /// <param name="log"></param>
    /// <param name="args"></param>
    public static void ef(string log, params object[] args)
    {
        e(string.Format(log, args));
    }
}
