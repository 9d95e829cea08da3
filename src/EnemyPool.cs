using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple instantiation and pooling for enemies and their bullets 
/// </summary>
public class EnemyPool : MonoBehaviour {

    /// <summary>
    /// List of enemies that are no longer alive
    /// </summary>
    static List<Enemy> mEnemyReadyToInstatiate = new List<Enemy>();

    /// <summary>
    /// List of enemy bullets that are no longer alive
    /// </summary>
    static List<EnemyBullet> mBulletReadyToInstantite = new List<EnemyBullet>();

    /// <summary>
    /// Pool parent transform
    /// </summary>
    static Transform mTransform;

    /// <summary>
    /// Initializes parent transform
    /// </summary>
    void Awake()
    {
        mTransform = transform;
    }

    /// <summary>
    /// Get the next not alive enemy if have ready to instantiated else create it
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public static Enemy NextEnemy(Enemy enemy)
    {
        foreach (var enemyReady in mEnemyReadyToInstatiate)
        {
            // Instantiate names copies "<prefab>(Clone)", so a pooled object is reused only for
            // the prefab it came from.
            if (enemyReady.gameObject.name == enemy.gameObject.name + "(Clone)")
            {
                // Removing inside the foreach is allowed only because the method returns right
                // away.
                mEnemyReadyToInstatiate.Remove(enemyReady);
                return enemyReady;
            }
        }
        return Instantiate(enemy, mTransform);
    }
    /// <summary>
    /// Get the next not alive bulet if have ready to instantiated else create it
    /// </summary>
    /// <param name="bullet"></param>
    /// <returns></returns>
    public static EnemyBullet NextBullet(EnemyBullet bullet)
    {
        foreach (var Bull in mBulletReadyToInstantite)
        {
            if (Bull.gameObject.name == bullet.gameObject.name + "(Clone)")
            {
                mBulletReadyToInstantite.Remove(Bull);
                return Bull;
            }
        }
        return Instantiate(bullet, mTransform);
    }

    
    /// <summary>
    /// Job done when a bullet or enemy is killed
    /// </summary>
    /// <param name="pooled"></param>
    public static void JobsDone(object pooled)
    {
        // The exact type is compared, so instances of a subclass of Enemy or EnemyBullet are never
        // added to either pool.
        if(pooled.GetType() == typeof(Enemy))
        {
            mEnemyReadyToInstatiate.Add((Enemy)pooled);
        }
        if (pooled.GetType() == typeof(EnemyBullet))
        {
            mBulletReadyToInstantite.Add((EnemyBullet)pooled);
        }
    }

    /// <summary>
    /// Clear lists
    /// </summary>
    void OnDestroy()
    {
        // The pools are static and would otherwise keep references to objects destroyed with this
        // scene.
        mEnemyReadyToInstatiate.Clear();
        mBulletReadyToInstantite.Clear();
    }
}
