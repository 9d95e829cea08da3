/*
 * Serializes bomb drops from bomber enemies. Each DropABomb queues a damage value. One Dropping
 * coroutine at a time plays the drop sound, waits a second, damages the base with the oldest
 * queued value, then starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBombDroper : MonoBehaviour
{
    static EnemyBombDroper mInstance;
    public static EnemyBombDroper Instance
    {
        get
        {
            return mInstance;
        }
    }
    public EnemyBullet Bomb;
    public AudioClip DroppingSound;
    public AudioClip ExplosionEffect;
    private AudioSource mAudioSource;
    Queue<Number> mEnemyDamage = new Queue<Number>();
    private bool mInProgress;
    private void Awake()
    {
        mInstance = this;
    }
    public void DropABomb(Number damage)
    {
        mEnemyDamage.Enqueue(damage);
        CheckForNext();
    }
    IEnumerator Dropping()
    {
        mInProgress = true;
        mAudioSource.PlayOneShot(DroppingSound);
        yield return new WaitForSeconds(1);
        mAudioSource.PlayOneShot(ExplosionEffect);
        GamePlayManager.BaseGetDamage(mEnemyDamage.Dequeue(), false);
        GUIEffectManager.NearEnemyExplode();
        mInProgress = false;
        CheckForNext();
    }
    void CheckForNext()
    {
        // mInProgress stops a second coroutine from starting while one is still waiting out its
        // delay.
        if (!mInProgress && mEnemyDamage.Count > 0)
        {
            StartCoroutine(Dropping());
        }
    }

    void Start()
    {
        mAudioSource = GetComponent<AudioSource>();
    }
}
