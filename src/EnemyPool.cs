using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple instantiation and pooling truventory for enemy 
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
                Enemy tempEnemy = enemyReady;
                // Removing inside the foreach is allowed only because the method returns right
                // away.
                mEnemyReadyToInstatiate.Remove(tempEnemy);
                return tempEnemy;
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
                EnemyBullet tempBulle = Bull;
                mBulletReadyToInstantite.Remove(tempBulle);
                return tempBulle;
            }
        }
        return Instantiate(bullet, mTransform);
    }

    
    /// <summary>
    /// Job done when a bullet or enemy is killed
    /// </summary>
    /// <param name="enemy"></param>
    public static void JobsDone(object enemy)
    {
        // The exact type is compared, so instances of a subclass of Enemy or EnemyBullet are never
        // added to either pool.
        if(enemy.GetType() == typeof(Enemy))
        {
            mEnemyReadyToInstatiate.Add((Enemy)enemy);
        }
        if (enemy.GetType() == typeof(EnemyBullet))
        {
            mBulletReadyToInstantite.Add((EnemyBullet)enemy);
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
