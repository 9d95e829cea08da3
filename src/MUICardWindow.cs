/*
 * Builds the grid of widget cards once from the widget manager's data and sizes the scroll content
 * to the number of rows. While building, it subscribes to widget data changes, which keep the
 * cards and a lock overlay in step. A static instance set in Awake lets other code open the shared
 * card info window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUICardWindow : MonoBehaviour
{
    private static MUICardWindow mInstance;

    public MUIWidgetCard CardPrefab;
    public Transform ParrentTransform;
    public MUICardInfoWindow CardInfo;

    public GameObject LockOverlay;
    List<MUIWidgetCard> mCard = new List<MUIWidgetCard>();

    /// <summary>
    /// Set once SetCards has subscribed, so OnDestroy only removes a handler that was added.
    /// </summary>
    bool CardDataSeted;
    bool mAnyGadgetAvailable;
    public static MUICardWindow Instance { get { return mInstance; } }
    void Awake() {
        mInstance = this;
    }

    void Start() {
        SetCards();
    }

    private void OnDestroy() {
        if (CardDataSeted)
            WidgetManager.OnWidgetDataChanged -= OnWidgetDataChanged;
    }

    void OnWidgetDataChanged(WidgetData data, bool initialize) {
        // Every card receives the changed data, and the overlay covers the grid while no widget is
        // available.
        foreach (var card in mCard) {
            card.RefreshData(data);
        }
        LockOverlay.SetActive(!WidgetManager.Instance.AnyWidgetAvailable());
    }

    void SetCards() {
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        var grid = ParrentTransform.GetComponent<GridLayoutGroup>();
        var rect = ParrentTransform.GetComponent<RectTransform>();
        int i = 0;
        foreach (var data in WidgetManager.Instance.WidgetsData) {
            var newCard = Instantiate(CardPrefab, ParrentTransform);
            mCard.Add(newCard);
            newCard.SetData(data);
            i++;
        }
        // Three cards per row, counting a partial row: for 7 cards, 7/3 is 2 in integer division,
        // plus 1 for the partial row, giving 3 rows of cell height plus spacing, plus top padding.
        float height = (Mathf.Round(i / 3) + (i % 3 > 0 ? 1 : 0)) * (grid.cellSize.y + grid.spacing.y) + grid.padding.top;
        LockOverlay.SetActive(!WidgetManager.Instance.AnyWidgetAvailable());
        rect.sizeDelta = new Vector2(0, height);
        CardDataSeted = true;
    }

    public static void OpenInfo(WidgetData card) {
        Instance.CardInfo.OpenInfoWindow(card);
    }
}
