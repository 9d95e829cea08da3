using System;
using UnityEngine;

/// <summary>
/// Base of a widget card's passive effect. The widgets sit under WidgetManager, each linked from
/// its WidgetData, and hear about every change of that data through DataChanged.
/// </summary>
public abstract class Widget : MonoBehaviour
{
    private WidgetData mData;
    private bool mAtCardLevel;

    protected abstract void OnDataChage();
    protected abstract string CurrentStat();
    protected abstract string NextStat();

    /// <summary>
    /// The level the widget works at: its card's level while the card sits in a deck slot, 0
    /// otherwise. The stat texts are always worked out at the card's level.
    /// </summary>
    public int Level
    {
        get
        {
            if (mData == null)
                return 0;
            return mAtCardLevel || mData.IsInDeck ? mData.Level : 0;
        }
    }

    public string CurrentStatDescription
    {
        get
        {
            return AtCardLevel(CurrentStat);
        }
    }

    public string NextStatDescription
    {
        get
        {
            return AtCardLevel(NextStat);
        }
    }

    /// <summary>
    /// Only a working widget stays enabled, so the widgets that hook their events in OnEnable stop
    /// with it; the others reapply their effect in OnDataChage.
    /// </summary>
    public void DataChanged(WidgetData data)
    {
        mData = data;
        enabled = Level > 0;
        OnDataChage();
    }

    private string AtCardLevel(Func<string> stat)
    {
        mAtCardLevel = true;
        try
        {
            return stat();
        }
        finally
        {
            mAtCardLevel = false;
        }
    }
}
