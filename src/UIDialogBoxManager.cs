/*
 * Pools dialog boxes: Show passes the texts and OK action to the first box whose GameObject is
 * inactive, and creates a new one under this object only when every box is in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDialogBoxManager : MonoBehaviour
{
    public UIDialogBox DialogPrefab;
    List<UIDialogBox> mDialogBoxes = new List<UIDialogBox>();
    public void Show(DialogType type, string EnText, string FaText, System.Action okClickAction = null)
    {
        NextDialog().Show(type, EnText, FaText, okClickAction);
    }

    private UIDialogBox NextDialog()
    {
        foreach (var item in mDialogBoxes)
        {
            if (!item.gameObject.activeSelf)
            {
                return item;
            }
        }
        // Added to the list, so after it closes the next Show reuses it instead of creating
        // another.
        UIDialogBox dialogBox = Instantiate(DialogPrefab, transform);
        mDialogBoxes.Add(dialogBox);
        return dialogBox;
    }
}
