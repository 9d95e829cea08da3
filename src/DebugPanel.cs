/*
 * Provides an in-game debug panel that is active only in the editor or in debug builds and
 * survives scene loads. Its buttons grant coins, gems, stars and perk charges, open a loot box,
 * test purchases and rewarded ads, hurt the base and toggle helper overlays. While the button
 * window is open, Update shows a smoothed frame time. The widget dropdown is filled from
 * WidgetManager in Awake and adds one card of the chosen type when its value changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : MonoBehaviour
{
    public GameObject DebugButton;
    public GameObject ButtonWindow;
    public Text FpsText;
    public Dropdown WidgetDropDone;
    private Single mDeltaTime;
    private WidgetType mWidgetType = WidgetType.Health;
    private Boolean mHelpersActived;

    private void Awake()
    {
        gameObject.SetActive(Application.isEditor || Debug.isDebugBuild);

        // The game keeps running when unfocused only in the editor.
        Application.runInBackground = UnityEngine.Application.isEditor;

        DontDestroyOnLoad(this);

        // WidgetManager.Instance must already be set when this Awake runs.
        foreach (var widgetData in WidgetManager.Instance.WidgetsData)
        {
            WidgetDropDone.options.Add(new Dropdown.OptionData(widgetData.Type.ToString()));
        }
        // The extra Cancel entry sits after the last widget; picking it adds no card.
        WidgetDropDone.options.Add(new Dropdown.OptionData("Cancel"));
    }

    private void Update()
    {
        if (!ButtonWindow.activeSelf)
            return;

        // An exponential moving average that weights each frame by 0.1: with an average of 0.020 s
        // and a 0.030 s frame it becomes 0.021 s, shown as 21.0 ms and about 48 fps.
        mDeltaTime += (Time.deltaTime - mDeltaTime) * 0.1f;

        Single msec = mDeltaTime * 1000.0f;
        Single fps = 1.0f / mDeltaTime;

        FpsText.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps) + " Graphic Quality = " + ResolutionManager.CurrenGraphicQuality + " Screen Size =" + Screen.width + "x" + Screen.height;
    }

    public void Hide_OnClick()
    {
        gameObject.SetActive(false);
    }

    public void OpenWindow_OnClick()
    {
        ButtonWindow.SetActive(true);
        DebugButton.SetActive(false);
        // Prepares the FreeGem rewarded ad so Add_Test can find it available.
        AdManager.PrepareAdd(RewardAddType.FreeGem);
    }

    public void CloseWindow_OnClick()
    {
        ButtonWindow.SetActive(false);
        DebugButton.SetActive(true);
    }

    public void AddStar_OnClick(Int32 amount = 21)
    {
        // Does nothing in the Game scene; elsewhere it adds 100 stars.
        if (ScenesExtensions.IsActive(Scenes.Game))
            return;

        Player.AddStars(100, transform.position);
    }

    public void IAP_Test()
    {
        var iap = new IAP();
        // The gem amount is set in SecureInt form, the same encoding Currency keeps for gems.
        iap.GemAmount = SecureInt.Encrypt(10);
        iap.Key = "IAP_Test";
        IAPManager.Instance.BuyInApp(iap);
    }

    public void Add_Test()
    {
        if (AdManager.VideoAvailable(RewardAddType.FreeGem))
        {
            AdManager.ShowAdd(RewardAddType.FreeGem, () =>
            {
                DialogBox.Show(DialogType.Dialog, "Rewarded Video Test Is Ok", "ویدیو تست با موفقیت پخش شد", null);
            });
        }
        else
        {
            Alert.Show("Ads isn’t available now", "تبلیغ موجود نیست", AlertType.Alert);
        }
    }

    public void ValueChange()
    {
        // The dropdown index maps directly onto WidgetsData order, so both lists must stay
        // aligned; Cancel, past the last widget, adds nothing.
        if (WidgetDropDone.value >= WidgetManager.Instance.WidgetsData.Count)
            return;
        mWidgetType = WidgetManager.Instance.WidgetsData[WidgetDropDone.value].Type;
        WidgetManager.Instance.AddCardToWidget(mWidgetType, 1, false);
    }

    public void OpenLootBox_OnClick()
    {
        LootBoxManager.Instance.CreateNew(lootBoxType.Common);
    }

    public void AddPerk_OnClick()
    {
        // Adds one charge to each perk that crates can also grant.
        PerkManager.GetPerk(PerksType.FreezeEnemy).Charge(1, false);
        PerkManager.GetPerk(PerksType.FireRateBoost).Charge(1, false);
        PerkManager.GetPerk(PerksType.PowerBoost).Charge(1, false);
        PerkManager.GetPerk(PerksType.AtomeBomb).Charge(1, false);
        PerkManager.GetPerk(PerksType.GoldBoost).Charge(1, false);
    }

    public void AddCoin_OnClick()
    {
        // During a run the coins go to the run's total; elsewhere one StageGold worth is added to
        // the player's coins as a coin Currency.
        if (ScenesExtensions.IsActive(Scenes.Game))
            GamePlayManager.Instance.AddCoin(GameManager.Instance.CurrentStage.StageGold, transform.position);
        else
            Player.AddCoin(Currency.CoinSack(GameManager.Instance.CurrentStage.StageGold), transform.position);
    }

    public void AddGem_OnClick(Int32 worth = 20)
    {
        Player.AddGem(Currency.GemSack(worth), transform.position);
    }

    public void Attack_OnClick()
    {
        UIManager.Instance.RateWindow.Open();
        Alert.Show("You Attack Your Base :D", "حمله به خودت می کنی", AlertType.Dialog);
        if (GamePlayManager.Instance != null)
        {
            // Random.Range with ints excludes the upper bound, so one of 0, 1 or 2 is cast to
            // IncomingType.
            GUIEffectManager.ShowCaracter((IncomingType)UnityEngine.Random.Range(0, 3));
            // Deals a tenth of HQ health to the base as a normal (non-boss) hit, e.g. 1000 health
            // takes 100 damage; a shield absorbs it.
            GamePlayManager.BaseGetDamage(GameManager.Instance.HQHealth / 10, false);
        }
    }

    public void ShowHelper_OnClick()
    {
        // ShowHelper acts on this flag.
        mHelpersActived = mHelpersActived ? false : true;
        ShowHelper(mHelpersActived);
    }

    void Start()
    {
        // With the flag still false at start, zones, stats and the FPS text begin hidden.
        ShowHelper(false);
    }

    void ShowHelper(Boolean show)
    {
        // Enemy zones are toggled only in the Game scene; stats and the FPS text are toggled in
        // every scene.
        if (ScenesExtensions.IsActive(Scenes.Game))
            EnemyManager.Instance.ShowZones(mHelpersActived);

        GameStat.Show(mHelpersActived);

        FpsText.gameObject.SetActive(mHelpersActived);
    }
}
