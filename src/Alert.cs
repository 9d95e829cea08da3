using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Front of the UIAlert pool. An alert hides itself after a few seconds and comes back through
/// JobsDone; the prefab and parent for new alerts come from UIManager.
/// </summary>
public static class Alert
{
    private static Stack<UIAlert> mAvailableAlerts = new Stack<UIAlert>();

    public static void Show(string EnDialog, string FaDialog, AlertType type)
    {
        NextAlert().Show(EnDialog, FaDialog, type);
        SoundManager.PlayAlert();
    }

    public static void JobsDone(UIAlert alert)
    {
        mAvailableAlerts.Push(alert);
    }

    private static UIAlert NextAlert()
    {
        // Alerts destroyed with their parent since they were handed back are skipped.
        while (mAvailableAlerts.Count > 0)
        {
            var alert = mAvailableAlerts.Pop();
            if (alert != null)
            {
                return alert;
            }
        }

        return Object.Instantiate(UIManager.Instance.AlertPrefab, UIManager.Instance.transform);
    }
}
