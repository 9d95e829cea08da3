/*
 * Drops reward crates on a timer while gameplay is in the Play or ShowPerks state. Update adds up
 * elapsed time and calls DropChest every BaseSpawnTime seconds. DropChest resets the timer, draws
 * a reward type and places a pooled or new crate at a random spot. Crates come back to the pool
 * through the static JobsDone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrateManager : MonoBehaviour {

    private static Stack<Crate> mCrates = new Stack<Crate>();

    public Crate CratePrefab;

    public float BaseSpawnTime = 30;

    private float mLastDropTime;

    public void DropChest() {
        mLastDropTime = 0;
        CrateReward reward = new CrateReward().Reward(TypeOfReward());
        NextCrate().Generate(NextDropPos(), reward);
    }

    void Update() {
        if (GamePlayManager.Instance.CurrentGameState == GameState.Play || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks) {
            if (mLastDropTime >= BaseSpawnTime) {
                DropChest();
            } else {
                mLastDropTime += Time.deltaTime;
            }
        }
    }

    private Crate NextCrate() {
        if (mCrates.Count > 0) {
            return mCrates.Pop();
        } else {
            return Instantiate(CratePrefab, transform);
        }
    }

    private Vector3 NextDropPos() {
        // The integer Random.Range excludes its maximum, so x runs from -15 to 14 and z from 4 to
        // 14, and the drop height is always 40.
        return new Vector3(UnityEngine.Random.Range(-15, 15), 40, UnityEngine.Random.Range(4, 15));
    }

    public static void JobsDone(Crate crate) {
        mCrates.Push(crate);
    }

    private RewardType TypeOfReward() {


        // Weights for each reward index, added up as running bounds and compared against a roll of
        // 1 to 100.
        int[] chance = { 70, 30, 0, 0 };

        RewardType Type = RewardType.Coin;

        int totalChance = 100;
        int value = UnityEngine.Random.Range(1, totalChance + 1);
        int precent = 0;
        for (int i = 0; i < chance.Length; i++) {
            precent += chance[i];
            // Because the test is strictly less-than, rolls of 1 to 69 select index 0 and rolls of
            // 70 to 99 select index 1. A roll of 100 matches no bucket and keeps the Coin default.
            // Indexes 2 and 3 have weight 0 and are never reached.
            if (value < precent) {
                if (i <= 2) {
                    Type = (RewardType)i;
                }
                if (i > 2) {
                    // Index 3 would pick a random reward value from 3 to 7, because the integer
                    // range excludes 8.
                    Type = (RewardType)UnityEngine.Random.Range(3, 8);
                }
                break;
            }
        }
        return Type;
    }

    private void OnDestroy() {
        // The stack is static and outlives this object, so it is emptied here.
        mCrates.Clear();
    }
}
