using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every widget card and saves each one's level and collected cards under its type name.
/// The Widget components sit under this object and are linked from WidgetsData.
/// </summary>
public class WidgetManager : MonoBehaviour, IDataClient
{
    private static WidgetManager mInstance;

    public List<WidgetData> WidgetsData = new List<WidgetData>();

    /// <summary>
    /// initialize is true when the cards are set up rather than won.
    /// </summary>
    public delegate void WidgetDataChangedCallBack(WidgetData widgetData, bool initialize);
    public static event WidgetDataChangedCallBack OnWidgetDataChanged;

    /// <summary>
    /// Falls back to a search, so objects that wake before this one (DebugPanel) still reach it.
    /// </summary>
    public static WidgetManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType<WidgetManager>();
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public static WidgetData GetWidgetData(WidgetType type)
    {
        return Instance.WidgetsData.Find(x => x.Type == type);
    }

    public void AddCardToWidget(WidgetType type, int amount, bool initialize)
    {
        var data = GetWidgetData(type);
        data.AddCards(amount);
        OnWidgetDataChanged?.Invoke(data, initialize);
    }

    public bool AnyWidgetAvailable()
    {
        return WidgetsData.Exists(x => x.Level > 0);
    }

    /// <summary>
    /// Widget type 0 is a new player's card, so it starts unlocked; the others start locked.
    /// </summary>
    private int StartLevel(WidgetType type)
    {
        return (int)type == 0 ? 1 : 0;
    }

    #region IDataClient
    void IDataClient.LoadDefaults()
    {
        foreach (var widget in WidgetsData)
        {
            widget.SetData(StartLevel(widget.Type), 0);
        }
    }

    /// <summary>
    /// A widget missing from the save starts as a new player's would.
    /// </summary>
    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (var widget in WidgetsData)
        {
            object saved;
            var values = data.TryGetValue(widget.Type.ToString(), out saved) ? saved as Dictionary<string, object> : null;
            if (values != null)
                widget.SetData(Convert.ToInt32(values["Level"]), Convert.ToInt32(values["Cards"]));
            else
                widget.SetData(StartLevel(widget.Type), 0);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var widget in WidgetsData)
        {
            data[widget.Type.ToString()] = new Dictionary<string, object>
            {
                { "Level", widget.Level },
                { "Cards", widget.RemainingCard() }
            };
        }
    }

    /// <summary>
    /// The widgets take up their loaded levels only once every client has loaded.
    /// </summary>
    void IDataClient.Startup()
    {
        foreach (var widget in WidgetsData)
        {
            widget.RefreshWidget();
        }
    }
    #endregion
}
