/*
 * Moves a pooled enemy projectile toward a random point around the foreground position and damages
 * the base when it reaches that point's z. Generate prepares it for reuse. Destroy disables it,
 * removes it from EnemyManager's bullet list, and either plays the explosion for two real seconds
 * or returns it to EnemyPool at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float Speed;
    public GameObject ExplosionEffect;
    private Number mDamage;
    private Vector3 mTarget;
    private MeshRenderer mMeshRenderer;
    private Collider mCollider;
    private bool mIsAlive;
    public bool IsAlive
    {
        get
        {
            return mIsAlive;
        }
    }
    public void Generate(Number damage, Transform spawnTransform)
    {
        if (mCollider == null)
        {
            mCollider = GetComponent<Collider>() == null ? null : GetComponent<Collider>();
        }
        if (mCollider != null)
        {
            mCollider.enabled = true;
        }
        this.gameObject.SetActive(true);
        mIsAlive = true;
        mDamage = damage;
        // The aim point is offset by -7 to 6 on x and -5 to 4 on y, since the int Random.Range
        // excludes its maximum.
        mTarget = GamePlayManager.Instance.ForGroundPos.position + new Vector3(Random.Range(-7, 7), Random.Range(-5, 5), 0);
        transform.position = spawnTransform.position;
        transform.rotation = spawnTransform.rotation;
        if (mMeshRenderer == null)
        {
            mMeshRenderer = GetComponentInChildren<MeshRenderer>();
        }
    }
    private void FixedUpdate()
    {
        if (!mIsAlive)
        {
            return;
        }
        // Arrival is judged on z alone. Until then the bullet flies forward and steers toward the
        // target at up to 100 degrees per second.
        if (transform.position.z <= mTarget.z)
        {
            Attack();
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * Speed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation,
                Quaternion.LookRotation(mTarget - transform.position),
                100 * Time.deltaTime);
        }
    }
    public void Destroy()
    {
        if (mCollider != null)
        {
            mCollider.enabled = false;
        }
        EnemyManager.Instance.RemoveBulletFromWarfareBullet(this);
        mIsAlive = false;
        if (ExplosionEffect != null)
        {
            StartCoroutine(Exploding());
        }
        else
        {
            Delete();
        }
    }
    void Delete()
    {
        gameObject.SetActive(false);
        if (mMeshRenderer != null)
        {
            // Re-enables the mesh that Exploding hid, so the pooled bullet is visible after its
            // next Generate.
            mMeshRenderer.gameObject.SetActive(true);
        }
        EnemyPool.JobsDone(this);
    }
    IEnumerator Exploding()
    {
        if (mMeshRenderer != null)
        {
            mMeshRenderer.gameObject.SetActive(false);
        }
        ExplosionEffect.SetActive(true);
        yield return new WaitForSecondsRealtime(2);
        ExplosionEffect.SetActive(false);
        Delete();
    }
    void Attack()
    {
        // Destroy clears mIsAlive first, so FixedUpdate stops calling Attack after this single
        // hit.
        Destroy();
        GamePlayManager.BaseGetDamage(mDamage, false);
    }

}
