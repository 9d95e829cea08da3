/*
 * Runs the main menu screen: it keeps a static reference to itself, fills in the stage label and
 * currency counters, and slides a strip of five side-by-side panels to show the one chosen from
 * the footer. Start calls Initalize, which subscribes to reward, gun, perk, widget and currency
 * events. OnDestroy removes those subscriptions only when the flag set in Initalize is true. The
 * event handlers update the counters or put a notification badge on a footer button. Scrolling the
 * strip by hand and tapping a footer button both end in ChangePanel, which records the current
 * panel so no badge is shown for it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null until this component has awoken, and it points to the most
    /// recently awoken instance.
    /// </summary>
    private static MUIManager mInstance;

    public MUILootBoxReward ProgressBar;
    public UIBigReward BigReward;
    public Text LevelText;
    public UICurrencyCounter CoinCounter;
    public UICurrencyCounter GemCounter;
    public MUILevelBar LevelBar;
    public GameObject PanelsParrent;
    public MUIFooterButton[] Toggles;
    public Button PlayButton;
    public MUIPerkInfo UpgradeInfo;
    public MUIDailyGiftWindow DailyGift;
    /// <summary>
    /// Width of one panel in local units, computed in Initalize as a fifth of the strip's width.
    /// </summary>
    public float mFirstPanelPosision;
    private Panels mCurrentPanel;
    /// <summary>
    /// True after Initalize has subscribed, so OnDestroy only unsubscribes what was subscribed.
    /// </summary>
    private bool mHandlerAttached;

    public static MUIManager Instance {
        get {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public void Start_OnClick()
    {
        MainMenuManger.Instance.StartGame();
        SoundManager.PlayStartGame();
    }

    public void Setting_Onclick()
    {
        UIManager.Instance.OpenSettingWindow();
    }

    private void Initalize()
    {
        mHandlerAttached = true;
        LevelText.text = (Setting.Instance.CurrentLanguage == Language.En ? "STAGE " : "مرحله ") + Player.Instance.StageNumber;
        RewardShowingManager.OnRewardShowCallBack += OnRewardShowCallBack;
        GunManager.OnUpgradeAvailable += OnUpgradeAvailable;
        PerkManager.Instance.OnPerkUpgardeAvalable += OnPerkUpgardeAvalable;
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        Player.OnCoinChanged += OnCoinChanged;
        Player.OnGemChanged += OnGemChanged;

        // Startup passes false as the second argument, while the change handlers below pass true.
        CoinCounter.Change(Player.Coins.Coins, false);
        GemCounter.Change(Player.Gems.Gems, false);

        // Example: a strip 3600 units wide gives 720 per panel, so the panel with index 2 sits at
        // x = -1440.
        mFirstPanelPosision = PanelsParrent.GetComponent<RectTransform>().sizeDelta.x / 5;

        ChangePanel(Panels.Home);
    }

    private void OnWidgetDataChanged(WidgetData widgetData, bool initialize)
    {
        ShowNotificationInFooter(NotificationType.Unlock, Panels.Gadgets);
    }

    private void OnPerkUpgardeAvalable()
    {
        ShowNotificationInFooter(NotificationType.Upgrade, Panels.Perks);
    }

    private void OnUpgradeAvailable(Gun gun)
    {
        // A locked gun gets a ReadyToUnlock badge and an unlocked gun gets an Upgrade badge, both
        // on the Guns button.
        if (gun.Locked)
        {
            ShowNotificationInFooter(NotificationType.ReadyToUnlock, Panels.Guns);
        }
        else
        {
            ShowNotificationInFooter(NotificationType.Upgrade, Panels.Guns);
        }
    }

    private void OnGemChanged(Currency prevCredit, Currency newCredit)
    {
        GemCounter.Change(newCredit.Gems, true);
    }

    private void OnCoinChanged(Currency prevCredit, Currency newCredit)
    {
        CoinCounter.Change(newCredit.Coins, true);
    }

    private void Start()
    {
        Initalize();
    }

    public void OpenShop()
    {
        ChangePanel(Panels.Shop);
    }

    private void OnRewardShowCallBack(Sprite image, Number numberAmount, int intAmount)
    {
        BigReward.ShowReward(numberAmount, intAmount, image, false);
    }

    private void OnDestroy()
    {
        if (mHandlerAttached)
        {
            mHandlerAttached = false;
            RewardShowingManager.OnRewardShowCallBack -= OnRewardShowCallBack;
            Player.OnCoinChanged -= OnCoinChanged;
            Player.OnGemChanged -= OnGemChanged;
            GunManager.OnUpgradeAvailable -= OnUpgradeAvailable;
            PerkManager.Instance.OnPerkUpgardeAvalable -= OnPerkUpgardeAvalable;
            WidgetManager.OnWidgetDataChanged -= OnWidgetDataChanged;
        }
    }

    public void OpenDailyGift()
    {
        DailyGift.OpenWindow();
    }

    public void OpenUpgradeInfo(Perk data)
    {
        UpgradeInfo.Open(data);
    }

    public void ChangePanel(Panels panel)
    {
        mCurrentPanel = panel;
        SoundManager.PlayChangePage();
        // Only x moves; it shifts left by one panel width per enum index, and y keeps its current
        // value.
        PanelsParrent.transform.localPosition = new Vector2(-mFirstPanelPosision * (int)panel, PanelsParrent.transform.localPosition.y);

        // Indexing by the enum value requires Toggles to be ordered to match Panels; each other
        // button is then switched off by matching panelsType.
        Toggles[(int)panel].ChangeValue(true);

        foreach (var button in Toggles)
        {
            if (button.panelsType != panel)
            {
                button.ChangeValue(false);
            }
        }
    }

    public void ShowNotificationInFooter(NotificationType type, Panels panel)
    {
        // No badge is added for the panel already on screen.
        if (mCurrentPanel == panel)
        {
            return;
        }

        Toggles.FirstOrDefault(x => x.panelsType == panel).ShowNotification(type);
    }

    public void OnScrolerValueChange()
    {
        // Snaps to the nearest panel. Example: x = -1000 with 720 per panel gives 1.39, which
        // rounds to 1. The result is clamped to 0–4, the five panels.
        ChangePanel((Panels)Mathf.Clamp(Mathf.RoundToInt(-PanelsParrent.transform.localPosition.x / mFirstPanelPosision), 0, 4));
    }

    public void EnablePlayButton(bool enable)
    {
        PlayButton.interactable = enable;
    }
}
