/*
 * Keeps a count of energy points that actions spend through UseEnergy, and raises events when the
 * count changes, runs short or is refilled by paying. The count starts at zero and is brought up
 * to BaseEnergy by Reload, which runs on every scene change reported by GameManager once its game
 * has started.
 */
using UnityEngine;

public class EnergyManager : MonoBehaviour
{
    private static EnergyManager mInstance;

    public int BaseEnergy = 5;
    public static EnergyManager Instance { get { return mInstance; } }

    private int mCurrentEnergy;
    public int CurrentEnergy { get { return mCurrentEnergy; } }

    public delegate void EnergyChangedCallBack(int LastEnrgy,int CurrentEnergy);
    public static event EnergyChangedCallBack OnEnergyChanged;

    public delegate void NotEnoughEnergyCallBack();
    public static event NotEnoughEnergyCallBack OnEnergyLow;

    public delegate void EnetgyRefillCallBack();
    public static event EnetgyRefillCallBack OnEnergyRefilled;

    void Awake()
    {
        mInstance = this;
    }

    public void Reload()
    {
        // Passes the difference so that ChangeEnergy can report old and new values; with
        // BaseEnergy 5 and 2 left, this adds 3.
        ChangeEnergy(BaseEnergy - CurrentEnergy);
    }

    public bool UseEnergy(int amount)
    {
        if(CurrentEnergy >= amount)
        {
            ChangeEnergy(-amount);
            return true;
        }
        // On failure nothing is deducted; the alert and OnEnergyLow fire instead.
        NotEnoughEnergy();
        return false;
        
    }

    private void ChangeEnergy(int amount)
    {
        mCurrentEnergy += amount;
        if (OnEnergyChanged != null)
        {
            // Subtracting amount from the updated total gives the value before the change.
            OnEnergyChanged(mCurrentEnergy - amount, mCurrentEnergy);
        }
    }

    private void NotEnoughEnergy()
    {
        Alert.Show("Not Enough Energy", "انرژي شما کم است", AlertType.Dialog);
        if (OnEnergyLow != null)
        {
            OnEnergyLow();
        }
    }

    private void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnGameStarted()
    {
        // Scene-change refills are hooked only after GameManager raises OnGameStarted.
        GameManager.OnScensChanged += OnScensChanged;
        

    }
    private void OnScensChanged(Scenes scenes)
    {
        Reload();
    }

    public bool ReFill()
    {
        // Reload and OnEnergyRefilled happen only if Player.Pay accepts the cost.
        if(Player.Pay(RefillCost()))
        {
            Reload();
            if (OnEnergyRefilled != null)
            {
                OnEnergyRefilled();
            }
            return true;
        }
        return false;
        
    }

    public Currency RefillCost()
    {
        // Cost is twice the missing energy, so BaseEnergy 5 with 1 left costs GemSack(8), and a
        // full bar costs zero.
        return Currency.GemSack((BaseEnergy - CurrentEnergy) * 2);
    }
}
