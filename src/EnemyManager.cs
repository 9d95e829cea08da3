using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// Stage contains wants, And wants includes enemies waves that are defined in enemy data un Stage Data
/// </summary>
public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// The Enemy Manager instance that should exists in scene
    /// </summary>
    private static EnemyManager mInstance;

    /// <summary>
    /// Enemy Instance
    /// </summary>
    public static EnemyManager Instance { get { return mInstance; } }

    /// <summary>
    /// Register the Enemy manager instance
    /// </summary>
    void Awake()
    {
        mInstance = this;
    }

    
    /// <summary>
    /// List of Killed enemies to calculate rewards
    /// </summary>
    private List<Enemy> mEnemyKilled = new List<Enemy>();
    
    public List<Enemy> EnemyKilled { get { return mEnemyKilled; } }

    /// <summary>
    /// List of enemy bullets in the air
    /// </summary>
    private List<EnemyBullet> mBulletInWarFare = new List<EnemyBullet>();

    public List<EnemyBullet> BulletInWarFare { get { return mBulletInWarFare; } }

    /// <summary>
    /// List of Spawned Enemies
    /// </summary>
    private List<Enemy> mEnemiesInWarfare = new List<Enemy>();

    public List<Enemy> EnemiesInWarfare { get { return mEnemiesInWarfare; } }

    public Material EnemyHitMaterial;

    /// <summary>
    /// Enemy runaway points
    /// </summary>
    public Transform[] RunAwayPoints;
    /// <summary>
    /// Enemy spawn points
    /// </summary>
    public Transform[] SpawnPoints;

    /// <summary>
    /// Enemy spawn points for bosses only
    /// </summary>
    public Transform BossSpawnPoint;

    /// <summary>
    /// Aray of atacking zones
    /// </summary>
    public int[] AttackZone;

    /// <summary>
    /// Ground zones to appear when attacking
    /// </summary>
    public GameObject[] ZoneObject;
    /// <summary>
    /// Check if stage is all clear when nothing left to attack
    /// </summary>
    private void CheckStageIsClear()
    {
        // The state check keeps the win transition and bullet cleanup from running twice when
        // several removals happen after the stage is already clear.
        if(StageCleared() && GamePlayManager.Instance.CurrentGameState != GameState.Win)
        {
            // Bullets are cleared before switching to Win so no shot still in flight can hit after
            // the stage is won.
            DestroyAllBullets();
            GamePlayManager.Instance.ChangeGameState(GameState.Win);
        }
    }

    /// <summary>
    /// Find the nearest alive enemy with this gamePoint of view
    /// </summary>
    /// <param name="startTransform"></param>
    /// <returns></returns>
    public static Enemy NearestEnemy(Transform startTransform)
    {
        Enemy nearestEnemy = null;
        // Distances are compared squared, so this starting value only has to be larger than any
        // squared distance on the map.
        float minDist = 1e9f;
        foreach (Enemy enemy in Instance.EnemiesInWarfare)
        {
            // Enemies marked out of range are never returned; with none in range the result is
            // null.
            if (!enemy.OutOfRange)
            {
                float dist = (enemy.gameObject.transform.position - startTransform.position).sqrMagnitude;
                if (dist < minDist)
                {
                    minDist = dist;
                    nearestEnemy = enemy;
                }
            }
        }
        return nearestEnemy;
    }

    /// <summary>
    /// Kill all enemies, used in airstrikes
    /// </summary>
    public void KillAllEnemy(bool exceptBoss = false)
    {
        // The damage is the stage health scaled by 100000, so any normal enemy of this stage dies
        // in one hit.
        AttacktoAllEnemy(GamePlayManager.Instance.StageDatas.StageHealth * 100000d, exceptBoss);
        if (exceptBoss)
        {
            // When the boss is spared, it is pushed back instead of damaged; only the first boss
            // found is pushed.
            if (EnemiesInWarfare.Exists(x => x.ArmorType == EnemyArmorType.Boss))
            {
                EnemiesInWarfare.FirstOrDefault(x => x.ArmorType == EnemyArmorType.Boss).PushBack();
            }
        }
    }

    /// <summary>
    /// Attack to all enemies in map
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="exceptBoss"></param>
    /// <param name="effect"></param>
    /// <param name="effectTime"></param>
    public void AttacktoAllEnemy(Number damage, bool exceptBoss = false, AttackEffect effect = AttackEffect.Nothing,  float effectTime = 0, float dps = 0, float speedReduction = 0, bool shooting = false)
    {
        // Targets are copied into a stack first because a hit can kill an enemy, which removes it
        // from EnemiesInWarfare and would break a foreach over that list.
        Stack<Enemy> enemies = new Stack<Enemy>();
        if (exceptBoss)
        {
            foreach (Enemy tempEnemy in EnemiesInWarfare)
            {
                if(tempEnemy.ArmorType != EnemyArmorType.Boss)
                {
                    enemies.Push(tempEnemy);
                }
            }
        }
        else
        {
            foreach (Enemy tempEnemy in EnemiesInWarfare)
            {
                enemies.Push(tempEnemy);
            }
        }

        while (enemies.Count > 0)
        {
            // Enemies that die during this loop are still on the stack, so each one is checked for
            // life before it is hit.
            if (enemies.Peek().IsAlive())
            {
                enemies.Pop().GetAttack(damage,effect, effectTime, dps, speedReduction, shooting);
            }
            else
            {
                enemies.Pop();
            }
        }
        DestroyAllBullets();
    }

    /// <summary>
    /// Destroy all bullets, used when airstrikes or any panic kill
    /// </summary>
    private void DestroyAllBullets()
    {
        // Bullets are copied for the same reason as enemies: destroying one removes it from
        // BulletInWarFare.
        Stack<EnemyBullet> bullets = new Stack<EnemyBullet>();
        foreach (EnemyBullet tempBullet in BulletInWarFare)
        {
            bullets.Push(tempBullet);
        }
        while (bullets.Count > 0)
        {
            if (bullets.Peek().IsAlive)
            {
                bullets.Pop().Destroy();
            }
            else
            {
                bullets.Pop();
            }
        }
    }

    /// <summary>
    /// Show attacking zone to player
    /// </summary>
    /// <param name="show"></param>
    public void ShowZones(bool show)
    {
        foreach (GameObject zone in ZoneObject)
        {
            zone.SetActive(show);
        }

        // Only the first two zones are placed, so ZoneObject and AttackZone each need at least two
        // entries.
        ZoneObject[0].transform.position = new Vector3(0, 0, AttackZone[0]);
        ZoneObject[1].transform.position = new Vector3(0, 0, AttackZone[1]);

        // Width grows with depth: at z = 19.5 the scale is 140 * 28 / 28 = 140, and at z = -8.5 it
        // falls to 0.
        ZoneObject[0].transform.localScale = new Vector3(140 * (ZoneObject[0].transform.position.z + 8.5f) / 28, 2,1);
        ZoneObject[1].transform.localScale = new Vector3(140 * (ZoneObject[1].transform.position.z + 8.5f) / 28, 2, 1);
    }

    /// <summary>
    /// Enemy Queue
    /// </summary>
	private Queue<EnemyInfo> mEnemyQueue = new Queue<EnemyInfo>();

    /// <summary>
    /// Stage state
    /// </summary>
    /// <returns></returns>
    public bool StageCleared()
    {
        // The stage counts as clear only when nothing is queued and nothing is alive, so a short
        // gap between spawns never triggers a win.
        return (mEnemyQueue.Count <= 0) && (EnemiesInWarfare.Count <= 0);
    }

    /// <summary>
    /// Get the random spawn point
    /// </summary>
    /// <returns></returns>
    Transform SpawnPoint()
    {
        // The last used point is excluded so two spawns in a row never share a point; with a
        // single spawn point the list is empty and Range(0, 0) indexes out of bounds.
        List<Transform> validTransforms = SpawnPoints.Where(x => x != mLastSpawnPoint).ToList();
        mLastSpawnPoint = validTransforms[UnityEngine.Random.Range(0, validTransforms.Count)];
        return mLastSpawnPoint;
    }

    /// <summary>
    /// Add enemy to queue and spawn them by a time
    /// </summary>
    /// <param name="info"></param>
    public void AddEnemyToQueue(EnemyInfo info)
    {
        mEnemyQueue.Enqueue(info);
        // Only one release coroutine runs at a time; entries added while it runs are picked up by
        // its loop.
        if (!mReleasingQueue)
        {
            StartCoroutine(RealiseQueue());
        }
    }

    /// <summary>
    /// Enemy number in current wave
    /// </summary>
    private int mEnemyINWave;

    private Transform mLastSpawnPoint;

    /// <summary>
    /// Wick Enemy Health for current wave
    /// </summary>
    private Number mWickEnemyHealth;

    /// <summary>
    /// Reward for each wick enemy in this wave
    /// </summary>
    private Number mRewardPerWickEnemy;

    /// <summary>
    /// True while RealiseQueue runs
    /// </summary>
    private bool mReleasingQueue = false;

    /// <summary>
    /// Enemy spawn routine
    /// </summary>
    /// <returns></returns>
    IEnumerator RealiseQueue()
    {
        mReleasingQueue = true;
        while (mEnemyQueue.Count > 0)
        {
            var info = mEnemyQueue.Dequeue();
            // Bosses always use BossSpawnPoint; everyone else gets a random point.
            CreatNewEnemy(info.Enemy, info.Reward, info.Health, info.Enemy.ArmorType == EnemyArmorType.Boss? BossSpawnPoint : null, info.typeOfInit);
            // With two or fewer enemies alive and more queued, the next spawn comes at once;
            // otherwise the wait is the armor type's enum value plus one second.
            yield return new WaitForSeconds(EnemiesInWarfare.Count <= 2 && mEnemyQueue.Count > 0? 0 : (int)info.Enemy.ArmorType + 1);
        }
        // The flag is cleared before the clear check so a later AddEnemyToQueue starts a fresh
        // coroutine.
        mReleasingQueue = false;
        CheckStageIsClear();
    }

    /// <summary>
    /// Spawn New Enemy
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="reward"></param>
    public void CreatNewEnemy(Enemy enemy, Number reward, Number health, Transform spawnTransform = null, EnemyInitializeType initType = EnemyInitializeType.Normal)
    {
        Enemy newEnemy = EnemyPool.NextEnemy(enemy);
        newEnemy.Generate(spawnTransform == null ? SpawnPoint() : spawnTransform, health, reward, initType);
        // Every spawned enemy must be listed here, or StageCleared could report a win while it is
        // still alive.
        mEnemiesInWarfare.Add(newEnemy);
    }


    /// <summary>
    /// Spawn New Bullet
    /// </summary>
    /// <param name="bullet"></param>
    /// <param name="damage"></param>
    public void CreatNewEnemyBullet(EnemyBullet bullet, Number damage, Transform spawnTransform)
    {
        EnemyBullet newBullet = EnemyPool.NextBullet(bullet);
        newBullet.Generate(damage, spawnTransform);
        mBulletInWarFare.Add(newBullet);
    }

    /// <summary>
    /// Remove enemy from alive enemies list
    /// </summary>
    /// <param name="enemy"></param>
    public void RemoveEnemyFromWarfareEnemies(Enemy enemy)
    {
        mEnemiesInWarfare.Remove(enemy);
        CheckStageIsClear();
    }

    /// <summary>
    /// Remove bullet from alive bullet list
    /// </summary>
    public void RemoveBulletFromWarfareBullet(EnemyBullet Bullet)
    {
        mBulletInWarFare.Remove(Bullet);
    }

    /// <summary>
    /// when a enemy killed add it to killed enemy list
    /// </summary>
    public void AnEnemyKilled(Enemy enemy)
    {
        mEnemyKilled.Add(enemy);
    }

    /// <summary>
    /// Give me runaway point
    /// </summary>
    /// <returns></returns>
    public Transform GiveMeRunawayPoint()
    {
        return RunAwayPoints[UnityEngine.Random.Range(0, RunAwayPoints.Length)];
    }

    /// <summary>
    /// Start resets the release flag, so a queue carried over from an earlier run is not treated as
    /// already being spawned.
    /// </summary>
    void Start()
    {
        mReleasingQueue = false;
    }
}
