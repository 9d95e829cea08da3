/*
 * An enemy that, while enabled, spawns SpawnEnemy at SpawnTransform on a timer. It shows the
 * Chitler character once, the first time its health drops below a third.
 */
using UnityEngine;

public class Boss : Enemy {

    [Header("Spawner Data")]
    public EnemyInitializeType initializeType;
    public Enemy SpawnEnemy;
    public float SpawnRate;
    public Transform SpawnTransform;

    private float mLastSpawnTime;

    private bool mChitlerShow = false;

    void OnEnable() {
        OnUpdate += Boss_OnUpdate;
        GamePlayManager.BossIncoming();
    }

    private void Boss_OnUpdate() {
        // The timer resets to zero after each spawn, so SpawnRate is spawns per second: a rate of
        // 0.5 gives one spawn about every 2 seconds.
        if (mLastSpawnTime > 1 / SpawnRate) {
            mLastSpawnTime = 0;
            EnemyManager.Instance.CreatNewEnemy(SpawnEnemy, ShareReward(), MaxHealth / 1000, SpawnTransform, initializeType);
        } else {
            mLastSpawnTime += Time.deltaTime;
        }

        if (CurrentHealth < MaxHealth / 3 && !mChitlerShow) {
            mChitlerShow = true;
            GUIEffectManager.ShowCaracter(IncomingType.Chitler);
        }
    }
}
