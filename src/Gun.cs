/*
 * Controls one turret: it aims every physics step while shooting, fires bullets from a coroutine
 * at its fire rate, and handles its own upgrade and unlock. GunManager assigns each gun its
 * GunBasicData and its index in the unlock order. A level of 0 or less means locked, and a locked
 * gun's GameObject is kept inactive. StartShooting binds GunProperty to this gun before the
 * coroutine starts, so damage and DPS are calculated from the current level.
 */
using System.Collections;
using UnityEngine;
using static MathHelper;

public class Gun : MonoBehaviour
{
    public GunType typeOfGun;
    public GunData GunProperty;
    public Transform Rifling;
    public Bullet BulletPrfab;
    public GameObject FireVfx;
    public GameObject ReloadObject;
    public AudioClip GunShootSound;
    public Animator GunAnimator;
    public GameObject ShellObject;

    private Coroutine ShootingCorotine;
    private AudioSource mAudioSource;
    /// <summary>
    /// Position in GunManager's unlock order; it scales the unlock reward here and the DPS of guns
    /// other than the MG in GunData.
    /// </summary>
    private int mIndexOfGun;
    private bool mIsShooting = false;
    private GunBasicData mBasicData;

    public int IdexOfGun { get { return mIndexOfGun; } }
    public bool IsShooting { get { return mIsShooting; } }
    public bool Locked { get { return BasicData.Level <= 0; } }
    public GunBasicData BasicData { get { return mBasicData; } }

    private float FireRate
    {
        // The level-adjusted rate from GunData is multiplied by the gameplay fire-rate boost; for
        // example, 2 shots per second with a boost of 1.5 gives 3.
        get { return GunProperty.FireRate * GamePlayManager.Instance.FirerateBoost; }
    }

    private void FixedUpdate()
    {
        if(ShellObject!=null)
        {
            // Shows the shell object only while the gun is shooting, and does so even when the
            // aiming below is skipped.
            ShellObject.SetActive(mIsShooting);
        }
        if(EnemyManager.Instance==null || !mIsShooting)
            return;
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so aiming moves by the
        // same angle each physics step.
        AimAtTarget(Time.deltaTime);
    }

    public void StartShooting()
    {
        if (!Scenes.Game.IsActive())
            return;
        // Binds GunProperty to this gun and recomputes per-shot damage from the current level
        // before any bullet is fired.
        GunProperty.SetData(this);
        mIsShooting = true;
        ShootingCorotine = StartCoroutine(Shooting());
    }

    public void StopShooting()
    {
        mIsShooting = false;
        StopCoroutine(ShootingCorotine);
    }

    public IEnumerator Shooting()
    {
        // The first shot is delayed by one interval; at 4 shots per second each wait is 0.25
        // seconds.
        yield return new WaitForSeconds(1 / FireRate);
        while (mIsShooting)
        {
            ShootBullet();
            if (GunAnimator != null)
                GunAnimator.SetTrigger("Shoot");
            if (FireVfx != null)
                FireVfx.SetActive(true);
            // The fire VFX stays on for the whole interval after each shot and is turned off just
            // before the loop checks the flag again.
            yield return new WaitForSeconds(1 / FireRate);
            if (FireVfx != null)
                FireVfx.SetActive(false);
        }
    }

    public bool Upgrade(Vector3 pos)
    {
        // The lock state is captured before upgrading, because a successful upgrade raises the
        // level and Locked would then already be false.
        var locked = Locked;
        if (BasicData.Upgrade())
        {
            if (locked)
            {
                // Unlocking pays stars scaled by the unlock index; for example, the gun at index 3
                // gives 300.
                Player.AddStars(100 * mIndexOfGun, pos);
            }
            else
            {
                Player.AddStars(20, pos);
            }
            SoundManager.PlayUpgrad();
            return true;
        }

        return false;
    }

    public void SetBasicData(GunBasicData basicData, int index)
    {
        mIndexOfGun = index;
        mBasicData = basicData;
        // Locked guns are hidden by deactivating their GameObject, and GunManager only counts or
        // fires guns whose GameObject is active.
        gameObject.SetActive(!Locked);
    }

    public bool CheckForUpgarde()
    {
        // Only reports affordability through the manager's event; no coins are spent here.
        var upgradeable = Player.Coins.Covers(BasicData.CostForUpgrade());
        if (upgradeable)
        {
            GunManager.Instance.UpgradeAvailable(this);
        }
        return upgradeable;
    }

    public void ShootBullet()
    {
        mAudioSource.PlayOneShot(GunShootSound);
        // Takes a bullet from BulletManager for this prefab and fires it with this gun's data from
        // the Rifling transform.
        BulletManager.AccuredBullet(BulletPrfab).Shoot(GunProperty, Rifling);
    }

    private void AimAtTarget(float deltaTime)
    {
        Vector3 target = GunManager.Instance.Target.position;
        var enemy = EnemyManager.NearestEnemy(transform);
        // When there is no enemy, the enemy position falls back to the manager's Target, so
        // LookRotation always has a direction.
        Vector3 enemyPos = enemy != null ? EnemyManager.NearestEnemy(transform).EnemyCenter : target;
        Vector3 difrence = enemyPos - transform.position;
        Quaternion angle = Quaternion.LookRotation(difrence);
        switch (GunProperty.AimType)
        {
            case AimingType.Manual:
                Rifling.LookAt(target);
                break;
            case AimingType.Automatic:
                // Turns the whole body at most 10 degrees per second toward the nearest enemy.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, angle, 10 * deltaTime);
                break;
            case AimingType.LockToTarget:
                Rifling.LookAt(enemyPos);
                break;
            case AimingType.FreeAim:
                break;
            case AimingType.AutomaticAndLock:
                // The barrel snaps onto the enemy while the body follows slowly at 2 degrees per
                // second.
                Rifling.LookAt(enemyPos);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, angle, 2 * deltaTime);
                break;
        }
    }

    private void Start()
    {
        mAudioSource = GetComponent<AudioSource>();
    }

    public void Refresh(GunType type)
    {
        // Every gun receives every upgrade broadcast; only the gun of the matching type reacts,
        // showing itself once it is unlocked and rebinding its data.
        if (type == typeOfGun)
        {
            gameObject.SetActive(!Locked);
            if (!Locked)
            {
                GunProperty.SetData(this);
            }
        }
    }
}
