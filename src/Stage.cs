/*
 * Builds the enemy list for one numbered stage and hands it to EnemyManager's queue. GetStage
 * stores the stage number, StageInfo and Map, then CreatStage fills mSelectedEnemies with random
 * enemies and, on boss stages, adds the map's boss. Each regular enemy gets a share of StageHealth
 * and StageGold in proportion to its armor type. ReleaseStage only has something to queue after
 * GetStage has run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Stage
{
    List<EnemyInfo> mSelectedEnemies = new List<EnemyInfo>();
    StageInfo mInfo;
    int mStageNumber;
    Map mStageMap;
    /// <summary>
    /// Starts as a budget of 40 and is replaced in CreateEnemies by the scaled armor budget for
    /// this stage.
    /// </summary>
    int mEnenemyNumber = 40;
    public Stage()
    {

    }
    public int EnemyInStage
    {
        get {  return mEnenemyNumber; }
    }
    public int StageNumber {
        get { return mStageNumber; }
    }
    public Number StageGold
    {
        get
        {
            // Grows 9% per stage. For example, stage 1 gives 10 and stage 11 gives 10 × 1.09^10,
            // about 23.7.
            return 10f * Mathf.Pow(1.09f, StageNumber - 1);
        }
    }

    public Number BossReward
    {
        get
        {
            return StageGold;
        }
    }

    public Map StageMap
    {
        get
        {
            return mStageMap;
        }
    }
    public Number StageHealth {
        get {
            if (StageNumber == 1)
            {
                return 15.0;
            }
            if (StageNumber == 2)
            {
                return 40;
            }
            if (StageNumber == 3)
            {
                return 60;
            }
            if (StageNumber == 4)
            {
                return 100;
            }
            // From stage 5 on, the value follows the curve. For example, stage 5 gives 150 ×
            // 1.36^4, about 513.
            return 150 * Mathf.Pow(1.36f, StageNumber - 1);
        }
    }

    public bool IsBossStage
    {
        get
        {
            // True for stages 10, 20, 30 and so on.
            return StageNumber % 10 == 0;
        }
    }
    public Stage GetStage(int number, StageInfo info, Map map)
    {
        mInfo = info;
        mStageNumber = number;
        mStageMap = map;
        CreatStage();
        return this;
    }
    public void CreatStage()
    {
        CreateEnemies();
        if (IsBossStage)
        {
            CreateBoss();
        }
    }
    

    public void CreateEnemies()
    {
        int sum = 0;
        int nextArmorType = 0;
        // The budget ramps up over the first four stages. Stage 1 gives 1/4 × 40 = 10, and stage 4
        // or later gives the full 40.
        mEnenemyNumber = (int)(Mathf.Min(mStageNumber, 4) * 1.0f / 4.0f * mEnenemyNumber);
        // Sums the armor types of the picked enemies. The loop stops once the sum reaches the
        // budget, so the sum can exceed it by the last pick's armor.
        for (; sum < mEnenemyNumber; sum += nextArmorType)
        {
            var nextIndex = Random.Range(0, mInfo.AvailableEnemy.Length);
            var info = new EnemyInfo();
            var enemy = mInfo.AvailableEnemy[nextIndex];
            info.typeOfInit = EnemyInitializeType.Normal;
            if (StageNumber > 4 && enemy.MovementType == EnemyMovementType.Grounded)
            {
                // The integer Random.Range excludes its upper bound, so a grounded enemy past
                // stage 4 gets init type 0 or 1.
                info.typeOfInit = (EnemyInitializeType)Random.Range(0,2);
            }
            nextArmorType = (int)enemy.ArmorType;

            info.Enemy = enemy;
            mSelectedEnemies.Add(info);

            
        }
        // Passing the real armor sum makes the shares add up to the full amounts. For example,
        // with health 15 and a sum of 40, an armor-2 enemy gets 2 × 15 / 40 = 0.75.
        SetHealthAndReward(StageHealth, StageGold, sum);
    }

    public void CreateBoss()
    {
        var info = new EnemyInfo();
        info.Enemy = StageMap.Boss;
        // The boss is added after SetHealthAndReward has run, so its 5× health and full stage gold
        // are not overwritten by the armor split.
        info.Health = StageHealth * 5;
        info.Reward = StageGold;
        this.mSelectedEnemies.Add(info);
    }
    private void SetHealthAndReward(Number health, Number reward, int armorSum)
    {
        foreach (var item in mSelectedEnemies)
        {
            var armorType = (int)item.Enemy.ArmorType;
            item.Health = armorType * health / armorSum;
            item.Reward = armorType * reward / armorSum;
        }
    }
    public void ReleaseStage()
    {
        foreach (var item in mSelectedEnemies)
        {
            EnemyManager.Instance.AddEnemyToQueue(item);
        }
    }
}
