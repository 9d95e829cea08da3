/*
 * Forwards a dialog type, two texts and an optional OK action to UIManager.ShowDialog.
 */
using System;
using UnityEngine;

public static class DialogBox
{
    public static void Show(DialogType type, string EnText, string FaText, Action okClickAction = null)
    {
        UIManager.ShowDialog(type, EnText, FaText, okClickAction);
    }
}
