/*
 * A projectile that is reused through BulletManager. Shoot resets its state and launches it from a
 * muzzle transform. FixedUpdate moves and steers it until it has flown its range or hit something,
 * and then the Destroing coroutine plays the hit effect and returns it to the pool. The Destroyed
 * flag marks that the flight should end, and DieCoroutinStarted keeps the teardown from starting
 * more than once. How the bullet steers depends on Type: it can seek a target, snap onto a target,
 * follow the main gun's aim, or grow in width and height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour {


    public BulletType Type;
    public GameObject HitFX;
    public GameObject BulletObject;
    public float HitFXActiveDuration;

    private GunData mProperty;
    private Enemy mTarget;
    private bool Destroyed;
    private Collider mColider;
    private Vector3 mTargetPosition;
    private float mDistanceTraveled;
    private bool DieCoroutinStarted;
    private TrailRenderer mTrail;
    /// <summary>
    /// These scales are captured in Awake so ResetScaleAndTransform can undo a Wave bullet's growth
    /// before the bullet is reused.
    /// </summary>
    private Vector3 mFirstObjectScale;
    private Vector3 mTotalFirstScale;

    void Awake() {
        mTotalFirstScale = transform.localScale;
        mFirstObjectScale = BulletObject.transform.localScale;
        mColider = GetComponent<Collider>();
        mTrail = BulletObject.GetComponent<TrailRenderer>();
    }

    /// <param name="property">Property of Gun</param>
    /// <param name="Rifleing">Rifle location and rotation</param>
    public void Shoot(GunData property, Transform Rifleing) {

        // Every field that changes during a flight is reset here, because the same instance comes
        // back from the pool.
        transform.SetPositionAndRotation(Rifleing.position, Rifleing.rotation);
        DieCoroutinStarted = false;
        mDistanceTraveled = 0;
        mColider.enabled = true;
        if (HitFX != null) {
            HitFX.SetActive(false);
        }
        mProperty = property;
        Destroyed = false;
        // After activation, the target becomes the nearest enemy. The heading then gets a random
        // offset of up to 1 - Accuracy degrees on each axis, so an Accuracy of 1 fires straight
        // and 0.8 can be up to 0.2 degrees off.
        gameObject.SetActive(true);

        //find target
        mTarget = EnemyManager.NearestEnemy(this.transform);

        //Acuuracy
        transform.Rotate(UnityEngine.Random.Range(0, 1 - property.Accuracy), UnityEngine.Random.Range(0, 1 - property.Accuracy), UnityEngine.Random.Range(0, 1 - property.Accuracy));
        BulletObject.SetActive(true);
        if (mTrail != null) {
            mTrail.enabled = true;
        }
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so BulletSpeed and Range are
    /// measured per second of game time.
    /// </summary>
    void FixedUpdate() {

        if (!Destroyed) {
            transform.Translate(Vector3.forward * Time.deltaTime * mProperty.BulletSpeed);
            mDistanceTraveled += Time.deltaTime* mProperty.BulletSpeed;
            // Reaching Range only sets the flag; the teardown starts on the next fixed step,
            // through the else branch.
            Destroyed = mDistanceTraveled >= mProperty.Range ? true : false;
            if (Type == BulletType.Wave) {
                ScaleBullet(Time.deltaTime);
            }
            if (Type == BulletType.HitSeek && mTarget != null) {
                if (mTarget.IsAlive()) {
                    Vector3 targetDir = mTarget.EnemyCenter - transform.position;


                    Quaternion targetRotation = Quaternion.LookRotation(targetDir);
                    // Turn towards the target by at most 70 degrees per second
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, 70 * Time.deltaTime);
                } else {
                    mTarget = EnemyManager.NearestEnemy(this.transform);
                }
            } if (Type == BulletType.Induction && mTarget != null) {
                transform.LookAt(mTarget.EnemyCenter);
            } if (Type == BulletType.MainGun) {
                if (GunManager.Instance.InTarget) {
                    transform.LookAt(GunManager.Instance.Target);
                } else {
                    if (!DieCoroutinStarted) {
                        Destroy();
                    }
                }
            }
        } else {
            if (!DieCoroutinStarted) {
                Destroy();
            }
        }
    }

    private void ScaleBullet(float deltaTime) {
        // Wave bullets grow by 1 unit of scale per second in width and height, while their depth
        // stays the same.
        Vector3 AddedScale = new Vector3(1, 1, 0) * deltaTime;
        transform.localScale += AddedScale;
        BulletObject.transform.localScale += AddedScale;
    }

    private void ResetScaleAndTransform() {
        transform.localScale = mTotalFirstScale;
        BulletObject.transform.localScale = mFirstObjectScale;
        transform.localPosition = Vector3.zero;
    }

    void OnTriggerEnter(Collider colider) {
        GameObject go = colider.gameObject;
        switch (go.tag) {
            case "Enemy":
                go.GetComponent<Enemy>().GetAttack(mProperty);
                break;
            case "Crate":
                go.GetComponent<Crate>().On_Collect();
                break;
            case "EnemyRocket":
                go.GetComponent<EnemyBullet>().Destroy();
                break;
        }

        // PassedEnemy and Wave bullets keep flying after a hit; every other type is flagged and
        // torn down on the next fixed step.
        Destroyed = Type == BulletType.PassedEnemy || Type == BulletType.Wave ? false : true;
    }

    private void Destroy() {
        // Setting the flag before starting the coroutine stops FixedUpdate from starting a second
        // teardown during the hit-effect wait.
        DieCoroutinStarted = true;
        StartCoroutine(Destroing());
    }

    private IEnumerator Destroing() {
        BulletObject.SetActive(false);
        mColider.enabled = false;
        if (HitFX != null) {
            HitFX.SetActive(true);
        }
        yield return new WaitForSeconds(HitFXActiveDuration);
        if (HitFX != null) {
            HitFX.SetActive(false);
        }
        gameObject.SetActive(false);
        ResetScaleAndTransform();
        if (mTrail != null) {
            mTrail.enabled = false;
        }
        // The bullet is handed back to the pool last, after it has been hidden and reset, because
        // the pool may give it out again at once.
        BulletManager.JobsDone(this);
    }
}
