/*
 * Builds the perk upgrade grid: Start creates one button per perk under ButtonsParent, sizes the
 * parent to fit the rows, and subscribes so that every button is refreshed whenever coins change
 * or any perk is upgraded. OnDestroy unsubscribes only when Initialize has finished. The lock
 * overlay reflects PerkManager.IsLock once, at startup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkWindow : MonoBehaviour
{
    public MUIPerkButton UpgradButtonPrefab;
    public Transform ButtonsParent;

    public GameObject LockOverlay;

    private GridLayoutGroup mGridLayout;
    private RectTransform mParentRect;
    private bool mInitialized;
    private List<MUIPerkButton> mUpgradeButtons = new List<MUIPerkButton>();
    
    private void Start()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        if (mInitialized)
        {
            Player.OnCoinChanged -= OnCoinChanged;
            PerkManager.Instance.OnUpgraded -= OnItemUpgraded;
        }
    }

    private void OnItemUpgraded(Perk perk)
    {
        // Both handlers refresh every button, because a coin change or an upgrade can change the
        // cost or whether each perk is affordable.
        ResetUpgradeData();
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        ResetUpgradeData();
    }

    private void ResetUpgradeData()
    {
        foreach (var button in mUpgradeButtons)
        {
            button.ResetData();
        }
    }

    private void Initialize()
    {
        LockOverlay.SetActive(PerkManager.IsLock);

        Player.OnCoinChanged += OnCoinChanged;
        PerkManager.Instance.OnUpgraded += OnItemUpgraded;

        mParentRect = ButtonsParent.GetComponent<RectTransform>();
        mGridLayout = ButtonsParent.GetComponent<GridLayoutGroup>();

        int i = 0;
        foreach (var perk in PerkManager.Perks)
        {
            var upgradeButton = Instantiate(UpgradButtonPrefab, ButtonsParent);
            mUpgradeButtons.Add(upgradeButton);
            upgradeButton.SetData(perk);
            i++;
        }

        // Row count is i/3 rounded up, which assumes three columns. Example: 5 perks gives 1 + 1 =
        // 2 rows, so the height is 2 × (cell height + vertical spacing) + top padding.
        var height = (Mathf.RoundToInt(i / 3) + (i % 3 > 0 ? 1 : 0)) * (mGridLayout.cellSize.y + mGridLayout.spacing.y) + mGridLayout.padding.top;
        // Only the height is set here; the width delta is fixed at zero.
        mParentRect.sizeDelta = new Vector2(0, height);

        mInitialized = true;
    }
}
