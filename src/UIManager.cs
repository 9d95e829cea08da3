using System;
using UnityEngine;

/// <summary>
/// Holds the UI every scene shares: dialogs, alerts, the settings window and the rate window.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager mInstance;

    public UIDialogBoxManager DialogManager;
    public UIWindow SettingWindow;
    public UIRateWindow RateWindow;

    /// <summary>
    /// Alert pulls new alerts from this prefab and puts them under this object.
    /// </summary>
    public UIAlert AlertPrefab;

    public static UIManager Instance { get { return mInstance; } }

    private void Awake()
    {
        mInstance = this;
    }

    public static void ShowDialog(DialogType type, string EnText, string FaText, Action okClickAction)
    {
        Instance.DialogManager.Show(type, EnText, FaText, okClickAction);
    }

    public void OpenSettingWindow()
    {
        SettingWindow.OpenWindow();
    }

    public void CloseSettingWindow()
    {
        SettingWindow.CloseWindow();
    }
}
