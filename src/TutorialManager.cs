/*
 * Acts as the singleton that starts tutorial phases on game events and persists which ones are
 * finished. Once GameManager reports the game started, it listens for MG upgrades in the main menu
 * and for scene changes. Entering Game at stage 1 starts Shooting, and the main menu with at most
 * one game played starts Welcome. While in Game, it also listens for the perks state. StartPhase
 * skips finished phases. Tutorial reports each click through TutorialPassed, and PhaseFinished
 * raises OnTutorialFinished. Finished flags are saved and loaded as 1 or 0 under each phase's
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialManager : MonoBehaviour,IDataClient
{
    public delegate void TuteralPhaseFinished(TutrialPhase phase);
    public static event TuteralPhaseFinished OnTutorialFinished;

    static TutorialManager mInstance;
    public static TutorialManager Instance { get { return mInstance;} }

    public Tutorial TutorialPrefab;
    public TutorialPhase[] TutorialPhasesData;

    TutorialPhase mCurrenPhase;
    private void Awake()
    {
        mInstance = this;
        // DontDestroyOnLoad keeps the manager and its subscriptions alive across the scene changes
        // it reacts to.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    void OnGameStarted()
    {
        GunManager.OnUpgradeAvailable += OnUpgradeAvailable;
        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnUpgradeAvailable(Gun gun)
    {
        if (Scenes.MainMenu.IsActive() && gun.typeOfGun == GunType.MG)
        {
            StartPhase(TutrialPhase.UpgradMG);
        }
    }

    private void OnScensChanged(Scenes scenes)
    {
        if (scenes == Scenes.Game)
        {
            // The state-change handler is attached only while in Game and detached on any other
            // scene, so perks tutorials start only during play.
            GamePlayManager.OnGamePlayStateChange += OnGamePlayStateChange;
            if (Player.Instance.StageNumber == 1)
            {
                StartPhase(TutrialPhase.Shooting);
            }
        }
        else
        {
            GamePlayManager.OnGamePlayStateChange -= OnGamePlayStateChange;
            if(scenes == Scenes.MainMenu && Player.Instance.GamePlayed <= 1)
            {
                StartPhase(TutrialPhase.Welcome);
            }
        }
    }

    private void OnGamePlayStateChange(GameState state, GameReward reward)
    {
        if(state == GameState.ShowPerks)
        {
            StartPhase(TutrialPhase.GamePlayPerks);
        }
    } 

    void StartPhase(TutrialPhase tutrialPhase)
    {
        // Indexes by the enum's numeric value, so element i of TutorialPhasesData must hold the
        // phase whose value is i.
        var curData = TutorialPhasesData[(int)tutrialPhase];
        if (!curData.Finished)
        {
            // mCurrenPhase becomes the phase started last, and TutorialPassed advances only that
            // one.
            mCurrenPhase = curData.StartPhase();
        }
    }

    public void TutorialPassed()
    {
        if(mCurrenPhase!=null)
        {
            mCurrenPhase.CheckForNext();
        }
    }

    public void StartAToturial(TutorialData data, bool paused)
    {
        TutorialPrefab.SetData(data, paused);
    }

    public void PhaseFinished()
    {
        // The finished phase is reported before the field is cleared.
        OnTutorialFinished?.Invoke(mCurrenPhase.Phase);
        mCurrenPhase = null;
    }

    void IDataClient.LoadDefaults()
    {
        for (int i = 0; i < TutorialPhasesData.Length; i++)
        {
            TutorialPhasesData[i].SetPhaseFinish(false);
        }
    }

    void IDataClient.LoadData(System.Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (var item in  data)
        {
            // Each saved key is matched to a phase by name. A value of 1 marks it finished, and
            // any other value marks it unfinished.
            TutorialPhasesData.FirstOrDefault(x => x.Phase.ToString()==item.Key).SetPhaseFinish(((int)item.Value)==1?true:false);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        for (int i = 0; i < TutorialPhasesData.Length; i++)
        {
            // For example, a finished Welcome phase is stored as key "Welcome" with value 1.
            data[TutorialPhasesData[i].Phase.ToString()] = TutorialPhasesData[i].Finished ? 1 : 0;
        }
    }

    void IDataClient.Startup()
    {
    }
}
