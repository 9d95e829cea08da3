/*
 * Binds the child perk buttons to the perk list by index, and refreshes every button whenever any
 * perk is activated, deactivated or charged. OnDestroy unsubscribes only if Start finished.
 */
using UnityEngine;

public class GUIPerkManager : MonoBehaviour {

    GUIPerkButton[] mPerkButtons;
    bool mHandlerAttached;
    void Start()
    {
        mPerkButtons = GetComponentsInChildren<GUIPerkButton>();

        // Needs at least as many child buttons as perks; any extra buttons receive no data.
        for (int i = 0; i < PerkManager.Perks.Length; i++)
    {
            mPerkButtons[i].SetData(PerkManager.Perks[i]);
        }

        PerkManager.Instance.OnActivated += Refresh;
        PerkManager.Instance.OnDeActivated += Refresh;
        PerkManager.Instance.OnCharged += Refresh;

        mHandlerAttached = true;


    }

    private void Refresh(Perk perk)
    {
        foreach (var button in mPerkButtons)
        {
            button.RefreshData();
        }
    }

    private void OnDestroy()
    {
        if (mHandlerAttached)
        {
            PerkManager.Instance.OnActivated -= Refresh;
            PerkManager.Instance.OnDeActivated -= Refresh;
            PerkManager.Instance.OnCharged -= Refresh;

        }
    }
}
