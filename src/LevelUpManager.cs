/*
 * Derives the player's level from total stars. SetData spends stars level by level against
 * StarsForlevel, raises Level and leaves the remainder in RemainingStars. At game start it runs
 * once without rewards, then reruns on every star change, granting a loot box and gems when the
 * level rises.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour {

    public delegate void LevelChnageCallBack(Currency Reward);
    public delegate void XpBarChangeCallBack();

    public static event XpBarChangeCallBack OnXpBarChanged;
    public static event LevelChnageCallBack OnLevelUp;

    /// <summary>
    /// Held in SecureInt form, so it starts at SecureInt.One and is read and written through Level.
    /// </summary>
    private static int mLevel = SecureInt.One;
    private static int mRemainingStars = 0;
    private int mCalculatedStars = 0;

    public static int Level
    {
        get
        {
            return SecureInt.Encrypt(mLevel);
        }

        set
        {
            mLevel = SecureInt.Decrypt(value);
        }
    }

    public static int RemainingStars
    {
        get
        {
            return mRemainingStars;
        }
    }

    public static int NextLevelStars
    {
        get
        {
            return StarsForlevel(Level + 1);
        }
    }

	public void SetData(bool Initialize)
    {
       int RealStars = Player.Stars - mCalculatedStars;
       int calculatedLevel = Level;

      // The loop ends only through the break. Example from Level 1 with 2000 stars: level 2 costs
      // 1200, leaving 800. Level 3 costs 2880, so the break sets Level to 2 and RemainingStars to
      // 800.
      for (int i = Level + 1; i < float.PositiveInfinity; i++)
      {
            if (RealStars < StarsForlevel(i))
            {
                RealStars = Player.Stars - mCalculatedStars;
                calculatedLevel = i - 1;

                if (calculatedLevel > Level)
                {
                     Level = calculatedLevel;

                    if (!Initialize)
                    {
                        AvailableLootBoxManager.Instance.AddLootBox(NextLootBox(i - 1));
                        if (OnLevelUp != null)
                            OnLevelUp(this.NextReward( i -1 ));
                    }
                }
                break;
            }
            RealStars -= StarsForlevel(i);
            mCalculatedStars += StarsForlevel(i);
        }

        mRemainingStars = RealStars; 
        

        if (OnXpBarChanged != null)
        {
            OnXpBarChanged();
        }
    }

    /// <summary>
    /// Gives the stars needed to reach a level from the one below it: 0 for level 1, 1200 for level
    /// 2 and 2880 for level 3.
    /// </summary>
    static private int StarsForlevel(int level)
    {
        return Mathf.RoundToInt(1000 * Mathf.Pow(1.2f , (level - 1)) * (level - 1));
    }

    void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;

    }

    private void OnGameStarted()
    {
        SetData(true);

        Player.OnStarChanged += OnStarChanged;
    }

    private void OnStarChanged(int prevStars, int newStars)
    {
        SetData(false);
    }

    public Currency NextReward(int level)
    {
        // Credits 4 plus the level in gems (9 at level 5) and returns the same amount for the
        // OnLevelUp listeners.
        Player.AddGem(Currency.GemSack(5 + level - 1), Vector3.zero);
        return Currency.GemSack(5 + level - 1);
    }

    public lootBoxType NextLootBox(int level)
    {
        // Checks 20 before 10 and 5, because multiples of 20 are also multiples of 10 and 5. Level
        // 40 gives Legendry, 30 gives Epic and 15 gives Rare.
        if (level % 20 == 0)
            return lootBoxType.Legendry;
        else if (level % 10 == 0 )
            return lootBoxType.Epic;
        else if (level % 5 == 0)
            return lootBoxType.Rare;

        return lootBoxType.Common;
    }
}
