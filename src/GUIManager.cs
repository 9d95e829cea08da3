/*
 * Scene-wide GUI hub, reached through a static instance set in Awake. Start prepares two rewarded
 * ads and subscribes to gameplay, player, reward and perk events; OnDestroy unsubscribes only if
 * Start ran. Each handler forwards its data to the header, reward popups, perk signs or indicator
 * manager. State changes drive the quit button, perk window and end window. A loss may first show
 * a boss warning and then the last-chance offer before the end window appears.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public GUIHeader Header;
    public GUIEndGameMenu EndWindow;
    public GUIEnemyIndicatorManager EnemyPointer;
    public GUIPauseWindow PerkWindow;
    public GUITarget Target;
    public GUIRewardManager RewardManger;
    public GUIPerkAndAbilitySignManager PerkSignsManager;
    public GUILastChance LastChnaceWindow;
    /// <summary>
    /// Set at the end of Start, so OnDestroy never unsubscribes from events that were never
    /// subscribed.
    /// </summary>
    bool mHandlerAttached;

    static GUIManager mInstance;

    public static GUIManager Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        AdManager.PrepareAdd(RewardAddType.LastChance);
        AdManager.PrepareAdd(RewardAddType.DoubleCoin);
        GamePlayManager.OnGameCoinChanged += OnCoinChanged;
        Player.OnGemChanged += OnGemChanged;
        GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        GamePlayManager.OnSheildChanged += OnSheildChanged;
        GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
        RewardShowingManager.OnRewardShowCallBack += OnRewardShowCallBack;
        PerkManager.Instance.OnActivated += OnActivated;
        mHandlerAttached = true;
    }

    void OnActivated(Perk perk)
    {
        PerkSignsManager.ShowPerk(perk);
    }
    void OnRewardShowCallBack(Sprite Image, Number numberAmount, int intAmount)
    {
        RewardManger.ShowReward(Image, numberAmount, intAmount);
    }

    void OnDestroy()
    {
        if (mHandlerAttached)
        {
            GamePlayManager.OnGameCoinChanged -= OnCoinChanged;
            Player.OnGemChanged -= OnGemChanged;
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
            GamePlayManager.OnSheildChanged -= OnSheildChanged;
            GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
            RewardShowingManager.OnRewardShowCallBack -= OnRewardShowCallBack;
            PerkManager.Instance.OnActivated -= OnActivated;
        }
    }

    void OnGamePlayStateChange(GameState state, GameReward reward)
    {
        // The quit button is visible in every state except a win.
        Header.Showquit(state != GameState.Win);

        if (state == GameState.Win || state == GameState.Quit)
        {
            EndWindow.ShowState(state, reward);
        }
        if (state == GameState.Loss)
        {
            StartCoroutine(Losing(reward));
        }

        // Called for every state, so any state other than ShowPerks closes the perk window.
        ShowPauseWindow(state);
    }

    System.Collections.IEnumerator Losing(GameReward reward)
    {
        if (GamePlayManager.Instance.BossAttacked)
        {
            GUIEffectManager.Instance.ShowBossReached();
            // A realtime wait is unaffected by Time.timeScale.
            yield return new WaitForSecondsRealtime(3);

        }
        // The last-chance window runs the callback at once when no video is ready. Either way the
        // loss screen follows, unless the player starts the video.
        if (!GamePlayManager.Instance.LastChanceUsed)
        {
            
            LastChnaceWindow.Open(() =>
            {
                EndWindow.ShowState(GameState.Loss, reward);
            });
        }
        else
        {
            EndWindow.ShowState(GameState.Loss, reward);
        }
    }

    void ShowPauseWindow(GameState state)
    {
        if (state == GameState.ShowPerks)
        {
            PerkWindow.OpenWindow();
        }
        else
        {
            PerkWindow.CloseWindow();
        }
    }

    void OnSheildChanged(int currentSheild)
    {
        Header.UpdateSheild(currentSheild);
    }

    void OnGemChanged(Currency prevCredit, Currency newCredit)
    {
        Header.UpdateGems(newCredit.Gems);
    }

    void OnCoinChanged(Number currentCoin, Number lastCoin)
    {
        Header.UpdateCoins(currentCoin);
    }

    void OnBaseHealthChanged(Number currentHealth, Number LastHealth)
    {
        Header.UpdateHealthBar(currentHealth);
    }

    public void GiveMeAPointer(Enemy enemy)
    {
        EnemyPointer.GiveMeAIndicator(enemy);
    }
}
