/*
 * Scene singleton that runs one stage: it owns the game state, base health, shield, boosts and
 * reward, and broadcasts changes through static events. Start enters the Start state, which fills
 * the base, spawns the map and switches to Play after about four seconds. Touch input then toggles
 * between Play and ShowPerks through ChangeTouchState. An emptied base leads to Loss, and Win ends
 * play a second later. QuitGame hands the reward to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    static GamePlayManager mInstance;
    public static GamePlayManager Instance => mInstance;

    public Transform ForGroundPos;
    public Transform BackGroundPos;

    bool IsShooting;
    bool mStageReleased;
    bool mGamePlayStarted;

    GameState mGameState;

    bool mLastChanceUsed;
    bool mBossAttacked;

    float mDamageBoost;
    int mSheild;
    float mGoldBoost;
    float mFirerateBoost;

    Stage mStageDatas;

    GameReward mGameReward = new GameReward();
    Number mBaseCurrentHealth = 0;
    bool mWiningStart;

    public static event BaseHealthChangedCallBack OnBaseHealthChanged;
    public static event SheiledChangeCallBack OnSheildChanged;
    public static event GamePlayStateChangeCallBack OnGamePlayStateChange;
    public static event BaseHealedCallBack OnBaseHealed;
    public static event GameplayCoinChangeCallBack OnGameCoinChanged;
    public static event BossIncomingCallBack OnBossIncoming;

    private void Awake()
    {
        // Without a GameManager the scene was opened directly, so the login scene is loaded; the
        // instance is still set.
        if (GameManager.Instance == null)
            Scenes.Login.Load();

        mInstance = this;
    }

    public GameState CurrentGameState => mGameState;
    public bool LastChanceUsed => mLastChanceUsed;
    public bool BossAttacked => mBossAttacked;

    /// <summary>
    /// Boost fields hold fractions and the properties return multipliers: a 25 percent boost is
    /// stored as 0.25 and read as 1.25.
    /// </summary>
    public float DamageBoost => 1 + mDamageBoost;
    public int Sheild => mSheild;
    public float GoldBoost => 1 + mGoldBoost;
    public float FirerateBoost => 1 + mFirerateBoost;

    public Stage StageDatas => mStageDatas;
    public Number BaseCurrentHealth => mBaseCurrentHealth;
    public bool WinningStart => mWiningStart;
    public static void BaseGetDamage(Number damage,bool IsBoss)
    {
        Instance.mBossAttacked = IsBoss;

        // Damage counts only in Play or ShowPerks; in other states the base is untouched.
        if (Instance.CurrentGameState == GameState.ShowPerks || Instance.CurrentGameState == GameState.Play)
        {
            // A boss hit removes all remaining health and ignores the shield, so it leads straight
            // to Loss.
            if (IsBoss)
            {
                mInstance.HealthUpdate(-mInstance.BaseCurrentHealth);
                return;
            }

            // Each shield point absorbs one whole non-boss hit, whatever its damage.
            if(Instance.Sheild > 0)
            {
                Instance.ChangeSheildNumber(-1);
                return;
            }

            mInstance.HealthUpdate(-damage);
        }
    }

    public static void BossIncoming()
    {
        SoundManager.PlayBossIncoming();
        OnBossIncoming?.Invoke();
    }

    public static void BaseRepair(float Precent,bool IsHealthPack)
    {
        // Heals a percent of full HQ health: 50 with an HQHealth of 2000 heals 1000, which
        // HealthUpdate caps at full health.
        Number heal = GameManager.Instance.HQHealth * (Precent / 100f);
        Instance.HealthUpdate(heal);

        if (IsHealthPack)
            SoundManager.PlayHeal();

        OnBaseHealed?.Invoke(heal,IsHealthPack);
    }

    void HealthUpdate(Number changes)
    {
        var lastHealth = mBaseCurrentHealth;

        mBaseCurrentHealth += changes;

        // Reaching zero or less enters Loss; health is then floored at 0 and capped at HQHealth,
        // and listeners get the new value and the previous one.
        if (mBaseCurrentHealth <= 0)
        {
            ChangeGameState(GameState.Loss);
            mBaseCurrentHealth = 0;
        }

        if (mBaseCurrentHealth > GameManager.Instance.HQHealth)
            mBaseCurrentHealth = GameManager.Instance.HQHealth;

        OnBaseHealthChanged?.Invoke(mBaseCurrentHealth, lastHealth);
    }

    public void ChangeFirerateBoost(float boostPrecent)
    {
        // Fire-rate and damage boosts replace the previous value, but ChangeGoldBoost adds to it,
        // so two 20 percent gold boosts make GoldBoost 1.4.
        mFirerateBoost = boostPrecent / 100f;
    }

    public void ChangeSheildNumber(int amount)
    {
        mSheild += amount;
        OnSheildChanged?.Invoke(Sheild);
    }

    public void ChangeGoldBoost(float boostPrecent)
    {
        mGoldBoost += boostPrecent / 100f;
    }

    public void ChangeDamageBoost(float boostPrecent)
    {
        mDamageBoost = boostPrecent / 100f;
    }

    void Start()
    {
        // Opened directly (see Awake), there is no stage to start before the login scene loads.
        if (GameManager.Instance != null)
            ChangeGameState(GameState.Start);
    }

    void StartGame()
    {
        CharacterManager.ChangeState(CharacterState.Rest);
        // Health starts at 0, so adding HQHealth fills the base exactly; any excess is capped.
        HealthUpdate(GameManager.Instance.HQHealth);
        ProcessStage();

        GameManager.Instance.ChangeScene(Scenes.Game);

        // Prevents a second Start from queuing another countdown.
        if (!mGamePlayStarted)
            StartCoroutine(StartToPlay());
    }

    public void LastChance()
    {
        // Heals half the base and clears the field before returning to Play, so the revived base
        // is not immediately hit again; a clear that won the stage stays won.
        BaseRepair(50, true);
        EnemyManager.Instance.KillAllEnemy(true);
        if (mGameState != GameState.Win)
            ChangeGameState(GameState.Play);
        mLastChanceUsed = true;
        mBossAttacked = false;

        GUIEffectManager.ShowCaracter(IncomingType.AngrySoldier);
    }

    void EndGame(bool win)
    {
        CalculateStageStars();

        if (IsShooting)
        {
            GunManager.Instance.StopShooting();
            IsShooting = false;
        }
    }

    public void Play()
    {
        CharacterManager.ChangeState(CharacterState.Shooting);

        // Play runs on every touch back from ShowPerks, so shooting and the stage release are each
        // started only once; only the character state is set every time.
        if (!IsShooting)
        {
            IsShooting = true;
            GunManager.Instance.StartShooting();

            SoundManager.PlayStartBattle();
        }

        if (!mStageReleased)
            ReleaseStage();
    }

    public void QuitGame()
    {
        GameManager.Instance.EndGame(mGameReward, mGameState == GameState.Win);
    }

    public void ProcessStage()
    {
        mStageDatas = GameManager.Instance.CurrentStage;
        Instantiate(StageDatas.StageMap.ForGround, ForGroundPos);
        Instantiate(StageDatas.StageMap.BackGround, BackGroundPos);
    }

    public void ReleaseStage()
    {
        mStageReleased = true;
        StageDatas.ReleaseStage();
    }

    IEnumerator StartToPlay()
    {
        mGamePlayStarted = true;

        // Waits in scaled time: one second to the shooting pose, then three more seconds to Play.
        yield return new WaitForSeconds(1);

        CharacterManager.ChangeState(CharacterState.Shooting);

        yield return new WaitForSeconds(3);

        ChangeGameState(GameState.Play);
    }

    public void Win()
    {
        StartCoroutine(StartToWin());
    }

    IEnumerator StartToWin()
    {
        mWiningStart = true;

        // WinningStart turns true at once; the stars are counted and shooting stops a real-time
        // second later.
        yield return new WaitForSecondsRealtime(1);
        EndGame(true);
    }

    public void ChangeTouchState(bool touched)
    {
        // Touch changes only Play and ShowPerks; a release moves to ShowPerks only when
        // PerkManager is not locked, and otherwise the state is left unchanged.
        if (mGameState == GameState.Loss || mGameState == GameState.Win || mGameState == GameState.Quit || mGameState == GameState.Start)
            return;

        if (touched)
            ChangeGameState(GameState.Play);
        else if (!PerkManager.IsLock)
            ChangeGameState(GameState.ShowPerks);
    }

    void CalculateStageStars()
    {
        int ArmourKilled = 0;
        foreach (var enemy in EnemyManager.Instance.EnemyKilled)
            ArmourKilled += (int)enemy.ArmorType;

        int totalStars = 0;
        // Each kill adds its ArmorType's numeric value. An armour total of 30 in a 60-enemy stage
        // gives 110 × 0.5 = 55 stars, and a won boss stage adds 250 for 305. The ratio is capped
        // at 1, so kill stars top out at 110.
        totalStars += Mathf.RoundToInt(110 * Mathf.Min(1, (float)ArmourKilled / mStageDatas.EnemyInStage));

        totalStars += mGameState == GameState.Win && mStageDatas.IsBossStage  ? 250 : 0;

        mGameReward.SetStars(totalStars);
    }

    public void AddCoin(Number amount, Vector3 position)
    {
        // Positional coins only drop a visual item, worth the gold boost of the moment; nothing is
        // added to the reward total here.
        if (mGameState == GameState.Play || mGameState == GameState.ShowPerks || mGameState == GameState.Start)
            mGameReward.AddCoin((GoldBoost * amount),position);
    }

    public void AddCoin(Number amount)
    {
        // A landed drop is added as it is: its gold boost was applied when it dropped.
        mGameReward.AddCoin(amount);
        // The previous total is derived as the new total minus amount.
        OnGameCoinChanged?.Invoke(mGameReward.Coin, mGameReward.Coin - amount);
    }

    public void ChangeGameState(GameState state)
    {
        // Set before the switch so that handlers, and the code they call, read the new state
        // through CurrentGameState.
        mGameState = state;

        switch (state)
        {
            case GameState.Start:
                StartGame();
                break;
            case GameState.Play:
                Play();
                break;
            case GameState.ShowPerks:
                CharacterManager.ChangeState(CharacterState.Perk);
                break;
            case GameState.Loss:
                {
                    EndGame(false);
                }
                break;
            case GameState.Win:
                Win();
                break;
            case GameState.Quit:
                EndGame(false);
                break;
        }

        // Stored again after the handlers, so the requested state overwrites any nested
        // ChangeGameState a handler made, and the event reports that state last.
        mGameState = state;
        OnGamePlayStateChange?.Invoke(mGameState, mGameReward);
    }

    public delegate void GamePlayStateChangeCallBack(GameState state,GameReward rewrd);
    public delegate void GameplayCoinChangeCallBack(Number currentCoin,Number lastCoin);
    public delegate void BaseHealthChangedCallBack(Number currentHealth,Number lastHealth);
    public delegate void SheiledChangeCallBack(int currentSheild);
    public delegate void BossIncomingCallBack();

    public delegate void BaseHealedCallBack(Number healAmount,bool IsHealtPack);
}
