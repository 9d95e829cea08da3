/*
 * Last-in-first-out pool of bullets for one prefab. NextBullet reuses a returned bullet or
 * instantiates a new one under the given parent, and JobsDone pushes a bullet back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool :MonoBehaviour {

    private Bullet mPrefab;

    private Stack<Bullet> mBulletInPool = new Stack<Bullet>();

    public Bullet NextBullet(Transform parrentTransform) {
        if (mBulletInPool.Count > 0) {
            return mBulletInPool.Pop();
        }else
            return Instantiate(mPrefab, parrentTransform);
    }

    public void JobsDone(Bullet bullet) {
        mBulletInPool.Push(bullet);
    }

    public void SetPrefab(Bullet prefab,Transform parrentTransform) {
        mPrefab = prefab;
    }


}
