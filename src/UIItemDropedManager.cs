/*
 * Pools currency drop widgets under this GameObject: each DropItem call reuses the first inactive
 * UIDropItem in the list, or instantiates a new one from the CurrencyDropItem prefab. It then
 * passes that item the position, worth and reward type. Awake stores this instance in the static
 * field that Instance returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIItemDropedManager : MonoBehaviour
{
    private static UIItemDropedManager mInstance;
    public UIDropItem CurrencyDropItem;

    public float TravelTime;
    public float DistanceDeviationFactor;

    private List<UIDropItem> mDroppedItems = new List<UIDropItem>();

    public static UIItemDropedManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        
    }

    public void DropItem(Vector3 dropPosition, Number worth, RewardType type)
    {
        AccuredCurrency().Drop(dropPosition, worth, type);
    }
    public void DropItem(Vector3 dropPosition, int worth, RewardType type)
    {
        AccuredCurrency().Drop(dropPosition, worth, type);
    }
    private UIDropItem AccuredCurrency()
    {
        // Only inactive items are reused, so while every pooled item is active each call adds a
        // new one to the list.
        foreach (UIDropItem droppedItem in mDroppedItems)
        {
            if (!droppedItem.gameObject.activeSelf)
            {
                return droppedItem;
            }
        }
        UIDropItem newItem = Instantiate(CurrencyDropItem, gameObject.transform);
        mDroppedItems.Add(newItem);
        return newItem;
    }
}
