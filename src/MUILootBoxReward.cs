/*
 * Shows the claim button, chest icon and count for unclaimed loot boxes. It redraws when the loot
 * box manager reports one available and after each claim from the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUILootBoxReward : MonoBehaviour
{
    public GameObject ClaimButton;
    public Image LastUnclaimedChest;
    public GameObject UnClaimedNumberField;
    public Text UnClaimedNumberText;


    public void OnClick()
    {
        if (AvailableLootBoxManager.Instance.LootBoxAvailable)
        {
            AvailableLootBoxManager.Instance.Claim();
            RefreshData();
        }
    }

    private void Start()
    {
        AvailableLootBoxManager.OnLootBoxAvalable += RefreshData;

        RefreshData();
    }

    private void OnDestroy()
    {
        AvailableLootBoxManager.OnLootBoxAvalable -= RefreshData;
    }
    void RefreshData() {
        ClaimButton.SetActive(AvailableLootBoxManager.Instance.UnClaimedLootBox.Count > 0);
        // The count badge appears only with two or more unclaimed boxes; a single box shows just
        // the button.
        UnClaimedNumberField.SetActive(AvailableLootBoxManager.Instance.UnClaimedLootBox.Count > 1);
        UnClaimedNumberText.text = AvailableLootBoxManager.Instance.UnClaimedLootBox.Count.ToString();
        // Peek is read only while a box is reported available; otherwise the common icon is used.
        LastUnclaimedChest.sprite = LootBoxManager.Instance.LootBoxIcon(AvailableLootBoxManager.Instance.LootBoxAvailable ? AvailableLootBoxManager.Instance.UnClaimedLootBox.Peek() : lootBoxType.Common);
    }
}
