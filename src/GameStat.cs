/*
 * Drives a stage statistics panel whose numbers live in static fields shared with the static
 * methods. Awake registers the instance, and Start subscribes to scene changes. Entering the Game
 * scene shows the panel and resets the stage totals and the timer. While the Game scene is active,
 * Update recomputes the enemies' remaining health and the boosted total DPS every frame and writes
 * all five labels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static MathHelper;

public class GameStat : MonoBehaviour
{
    private static GameStat mInstance;
    private static Number mTotalDps = 0;
    private static Number mWaveHealth = 0;
    private static Number mEnemyCurrentHealth = 0;
    private static Number mWaveGold = 0;
    private static float mElapsedTime;
    public Text DpsText;
    public Text CurentWaveHealth;
    public Text WaveGoldText;
    public Text WaveHealth;
    public Text ElapsedTime;
    /// <summary>
    /// Read live on every access, so the sum in Update always reflects the enemies currently in the
    /// manager's list.
    /// </summary>
    private static List<Enemy> mEnemyInWave { get { return EnemyManager.Instance.EnemiesInWarfare; } }

    public static GameStat Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
    }

    public static void Initialize()
    {
        // Show goes through Instance, so Initialize works only after Awake has registered the
        // panel.
        Show(true);
        mWaveHealth = GamePlayManager.Instance.StageDatas.StageHealth;
        mWaveGold = GamePlayManager.Instance.StageDatas.StageGold;
        mElapsedTime = 0;
    }

    void Update()
    {
        if (!Scenes.Game.IsActive())
            return;
        mElapsedTime += Time.deltaTime;
        // Each enemy's health is converted to double before summing, so the total is built from
        // doubles rather than Number values.
        mEnemyCurrentHealth = mEnemyInWave.Sum(x => (double)x.CurrentHealth);
        // The raw DPS of all active guns is multiplied by the gameplay manager's damage boost
        // before it is displayed.
        mTotalDps = GunManager.TotalGunDps() * GamePlayManager.Instance.DamageBoost;
        DpsText.text = "DPS: " + mTotalDps.ToString();
        ElapsedTime.text = "Time Elasped: " + GetTimeString(mElapsedTime);
        CurentWaveHealth.text = "Enemies HP: " + mEnemyCurrentHealth.ToString();
        WaveGoldText.text = "Stgae Gold: " + mWaveGold.ToString();
        WaveHealth.text = "Stage Health: " + mWaveHealth.ToString();
    }


    public static void Show(bool show)
    {
        Instance.gameObject.SetActive(show);
    }

    void Start()
    {
        // The handler is never removed, so it stays subscribed for the lifetime of the program.
        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnScensChanged(Scenes scenes)
    {
        if (scenes == Scenes.Game)
        {
            Initialize();
        }
    }
}
