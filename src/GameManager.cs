/*
 * Persistent singleton that loads save data, tracks the current stage, and handles rewards,
 * boosts, scene changes and saving. Start finds the DataStore and subscribes SelectSnapshot to its
 * populate event; SelectSnapshot trims extra snapshots, loads the first one and raises
 * OnGameStarted, which other managers use to hook OnScensChanged. The game is saved on quit, on
 * entering the Game scene and on losing focus outside the editor. Boosts arrive as percentages and
 * are stored as fractions.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager mInstance;
    public int SaveDataQuota;

    private float mHealtBoost;

    public static GameManager Instance { get { return mInstance; } }
    public delegate void GameStartedCallback();
    public event GameStartedCallback OnGameStarted;

    public delegate void ScenceChangeCallback(Scenes scenes);
    public static event ScenceChangeCallback OnScensChanged;

    public delegate void StageChangedCallBack(int currentSelected);
    public event StageChangedCallBack OnStageChanged;

    private DataStore mDataStore;
    public static DataStore DataStore { get { return Instance.mDataStore; } }

    private Stage mCurrentStage;
    public Stage CurrentStage { get { return mCurrentStage; } }

    private GameReward mLastReward;
    public GameReward LastReward { get { return mLastReward; } }

    /// <summary>
    /// Base 200 scaled by the health boost; a 50 percent boost gives 300.
    /// </summary>
    public Number HQHealth { get { return 200 * (1 + mHealtBoost); } }

    private float mDamageBoost;
    public float DamageBoost { get { return mDamageBoost; } }
    
	void Awake ()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
	}

    void OnApplicationFocus(bool hasFocus)
    {
        // While the login scene is active, focus changes neither save nor refresh snapshots.
        if (!ScenesExtensions.IsActive(Scenes.Login))
        {
            if (!hasFocus && !Application.isEditor)
            {
                SaveGame();
            }
            else if (!Application.isEditor)
            {
                // On regaining focus outside the editor, the snapshot list is requested again from
                // the store.
                mDataStore.PopulateSnapshots();
            }
        }
    }

    void OnApplicationQuit()
    {
        SaveGame();
    }

    public void ChangeStage(int StageNumber)
    {
        Player.Instance.StageNumber = StageNumber;
        mCurrentStage = MapsData.Instance.DataOfStage(StageNumber);
        if(OnStageChanged != null)
        {
            OnStageChanged(StageNumber);
        }
        
    }

    public void ChangeHealtBoost(float boostPrecent)
    {
        // A value of 25 is stored as 0.25.
        mHealtBoost = boostPrecent/100;
    }

    public void ChangeDamageBoost(float boostPrecent)
    {
        mDamageBoost = boostPrecent/100;
    }

    public GameReward ClaimReward()
    {
        // Each reward is handed out once; a second call returns null until EndGame stores another.
        GameReward rewaed = LastReward;
        mLastReward = null;
        return rewaed;
    }

    public void ChangeScene(Scenes scene)
    {
        if(scene == Scenes.MainMenu)
        {
            // Entering the main menu reloads stage data for the player's saved stage number.
            ChangeStage(Player.Instance.StageNumber);
        }

        if(scene == Scenes.Game)
        {
            SaveGame();
        }
        if (OnScensChanged != null)
        {
            OnScensChanged(scene);
        }
    }
    public void EndGame(GameReward reward, bool IsWin)
    {
        if (IsWin)
        {
            // Winning stage 1 adds a 50-coin credit before advancing.
            if(CurrentStage.StageNumber == 1)
            {
                Player.AddCredit(Currency.CoinSack(50d));
            }
            // The player's stage number moves forward before the main menu is loaded.
            ChangeStage(Player.Instance.StageNumber + 1);
        }
        mLastReward = reward;
        ScenesExtensions.Load(Scenes.MainMenu, true, true);
        
    }

    private void SelectSnapshot()
    {
        var snapshots = mDataStore.GetSnapshots(true);
        // Indexes from SaveDataQuota upward are purged; with 5 snapshots and a quota of 3, indexes
        // 4 and 3 go.
        for (int i = snapshots.Length - 1; i >= SaveDataQuota; --i)
        {
            snapshots[i].Purge();
        }

        // Index 0 is loaded, or null when no snapshots exist, and OnGameStarted fires either way.
        var selected = snapshots.Length > 0 ? snapshots[0] : null;
        mDataStore.Load(selected, true);
        DataLoaded(selected);
    }

    private void DataLoaded(DataSnapshot snapshot)
    {
        if(OnGameStarted != null)
        {
            OnGameStarted();
        }
        
    }

    public void SaveGame()
    {
        if(mDataStore != null)
        {
            mDataStore.Save();
        }
        
    }

    void Start ()
    {
        // The handler is attached after the populate request, so it reacts to populate events
        // raised after this point.
        mDataStore = FindObjectOfType<DataStore>();
        mDataStore.PopulateSnapshots();
        mDataStore.OnSnapshotsPopulated += SelectSnapshot;
	}

	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape opens a confirmation dialog, and the application quits only if it is
            // accepted.
            DialogBox.Show(DialogType.Question, "Are you sure you want to exit?", "آیا مایل به خروج هستید؟", () =>
            {
                Application.Quit();
            });
        }
	}
}
