/*
 * Keeps one BulletPool per bullet prefab, creating it on the first request as a component on this
 * object, and sends finished bullets back to their pool. The pools are held in static fields, so
 * AccuredBullet and JobsDone work without a reference to this object once Awake has set
 * mTransform.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour {

    private static Dictionary<string, BulletPool> mBulletPools = new Dictionary<string, BulletPool>();

    private static Transform mTransform;

    // Use this for initialization
    void Awake() {
        mTransform = transform;
    }

    public static Bullet AccuredBullet(Bullet BulletPrefab) {
        // The pool key is the clone name because instantiated bullets are named after the prefab
        // plus "(Clone)", which lets JobsDone find the pool from bullet.name.
        string BulletName = BulletPrefab.name + "(Clone)";

        if (!mBulletPools.ContainsKey(BulletName)) {
            mBulletPools.Add(BulletName, mTransform.gameObject.AddComponent<BulletPool>());
            mBulletPools[BulletName].SetPrefab(BulletPrefab,mTransform);
        }
        return mBulletPools[BulletName].NextBullet(mTransform);
    }

    private void OnDestroy() {
        // The static dictionary outlives this object, so it is emptied here.
        mBulletPools.Clear();
    }

    public static void JobsDone(Bullet bullet) {
        mBulletPools[bullet.name].JobsDone(bullet);
    }
}
