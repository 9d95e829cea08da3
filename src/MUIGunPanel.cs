/*
 * Builds the gun panel. Initialize, run from Start, subscribes to coin and gun upgrade events,
 * creates one card per entry of the gun manager's unlock order, sizes the grid content and
 * refreshes all cards. Any coin change or upgrade refreshes every card. A static instance set in
 * Awake lets cards open the shared info window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MUIGunPanel : MonoBehaviour
{
    private static MUIGunPanel mInstance;

    public MUIGunCard CardPrefab;
    public Transform ContentParrent;
    public MUIGunInfo InfoWindow;

    GridLayoutGroup mGridLayout;
    RectTransform mParentRect;
    List<MUIGunCard> mCards = new List<MUIGunCard>();

    /// <summary>
    /// Set once the event handlers are added, so OnDestroy removes them only then.
    /// </summary>
    bool mInitialized;

    public static MUIGunPanel Instance { get { return mInstance; } }

    void Awake() {
        mInstance = this;
    }

    private void Start() {
        Initialize();
    }

    void OnDestroy() {
        if (mInitialized)
        {
            Player.OnCoinChanged -= OnCoinChanged;
            GunManager.OnGunUpgrade -= OnGunUpgrade;
        }
    }

    void OnCoinChanged(Currency prevCredit, Currency newCredit) {
        RefreshCards();
    }

    void RefreshCards() {
        foreach (var card in mCards)
        {
            card.RefreshData();
        }
    }

    void Initialize() {
        Player.OnCoinChanged += OnCoinChanged;
        GunManager.OnGunUpgrade += OnGunUpgrade;
        mParentRect = ContentParrent.GetComponent<RectTransform>();
        mGridLayout = ContentParrent.GetComponent<GridLayoutGroup>();
        int i = 0;
        foreach (var gun in GunManager.Instance.UnlockOrder)
        {
            var newCard = Instantiate(CardPrefab, ContentParrent);
            mCards.Add(newCard);
            // The unlock order entry supplies only the type; the card is bound to the gun the
            // manager returns for that type.
            newCard.SetData(GunManager.Instance.GetGunWithType(gun.Type));
            i++;
        }

        // Three cards per row, rounded up: 5 guns give 1 + 1 = 2 rows, then top and bottom padding
        // are added.
        float height = (Mathf.RoundToInt(i / 3) + (i % 3 > 0 ? 1 : 0)) * (mGridLayout.cellSize.y + mGridLayout.spacing.y) + mGridLayout.padding.top + mGridLayout.padding.bottom;
        mParentRect.sizeDelta = new Vector2(0, height);

        RefreshCards();
        mInitialized = true;
    }

    void OnGunUpgrade(Gun gun) {
        RefreshCards();
    }

    public void OpenGunInfo(Gun gun) {
        InfoWindow.OpenInfoWindow(gun);
    }
}
