using System.Collections;
using UnityEngine;

/// <summary>
/// A shooter enemy's weapon. Enemy calls Shoot every frame while it is in range, so the first call
/// starts a volley that fires one bullet every ShootInterval seconds until StopShooting; a bullet
/// hits as hard as the enemy reaching the base.
/// </summary>
public class EnemyGun : MonoBehaviour
{
    public EnemyBullet BulletPrefab;
    public Transform Muzzle;
    public float ShootInterval = 3;

    private Enemy mEnemy;
    private Coroutine mShooting;

    /// <summary>
    /// Called on every spawn of the (pooled) enemy; any volley of its previous life is over.
    /// </summary>
    public void Reload(Enemy enemy)
    {
        StopShooting();
        mEnemy = enemy;
    }

    public void Shoot()
    {
        if (mShooting == null && mEnemy != null && gameObject.activeInHierarchy)
        {
            mShooting = StartCoroutine(Shooting());
        }
    }

    public void StopShooting()
    {
        if (mShooting != null)
        {
            StopCoroutine(mShooting);
            mShooting = null;
        }
    }

    private void OnDisable()
    {
        // Deactivation stops the coroutine, so the next Shoot must start a new one.
        mShooting = null;
    }

    private IEnumerator Shooting()
    {
        while (true)
        {
            // Like the enemy itself, the gun is still outside Play and ShowPerks.
            if (GamePlayManager.Instance.CurrentGameState == GameState.Play || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks)
            {
                EnemyManager.Instance.CreatNewEnemyBullet(BulletPrefab, mEnemy.BaseDamage, Muzzle != null ? Muzzle : transform);
            }
            yield return new WaitForSeconds(ShootInterval);
        }
    }
}
