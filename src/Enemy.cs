/*
 * Drives one pooled enemy from spawn to removal. Generate resets it and sends its NavMeshAgent
 * toward a randomized point near a z row taken from EnemyManager.AttackZone. Update then compares
 * its z position with that target and with a shooting threshold to switch state, and
 * ChangeEnemyState dispatches each state to its handler. GetAttack and GetDamage register timed
 * effects in an EnemyEffect and move the enemy to Killed at zero health. Killed leads to Died,
 * whose Dying coroutine plays effects and finally returns the object to EnemyPool through
 * BackInPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public EnemyAttackType AttackType;
    public EnemyArmorType ArmorType;
    public EnemyMovementType MovementType;
    public GameObject EnemyMesh;
    public GameObject FallingEffect;
    public float RotateForFall;
    public GameEffect DestroyEffect;
    public GameObject FreezeObject;
    public GameObject PosionObject;
    public GameObject BashObject;
    public GameObject EmpObject;
    public AudioClip MovingSound;
    public AudioClip ExplosinSound;
    public SkinnedMeshRenderer MeshRenderer;
    public Transform IndictorTransform;
    /// <summary>
    /// Captured in Awake so Damaging can restore it after the hit flash.
    /// </summary>
    private Material mDefaultMaterial;
    private EnemyState mState;
    private EnemyGun[] mGuns;
    private bool Destroyed;
    private Collider mColider;
    private NavMeshAgent mNavigator;
    private Quaternion mStartMeshRotation;
    private Vector3 mStartPosition;
    /// <summary>
    /// Nav destination; its z is also the row at which Update calls StateMovementCheck.
    /// </summary>
    private Vector3 mTarget;
    private Number mReward;
    /// <summary>
    /// z coordinate at or below which Update starts calling StateShootingCheck each frame; set per
    /// attack type in SetTargetAndShootingTransform.
    /// </summary>
    private float mShootingStart;
    private Parachute mParachute;
    private AudioSource mAudioSource;
    /// <summary>
    /// Holds timed attack effects that feed speed reduction, damage over time, EMP gun lockout and
    /// the effect visuals.
    /// </summary>
    private EnemyEffect mEnemyAttackedEffect = new EnemyEffect();
    /// <summary>
    /// Seconds accumulated since the last damage-over-time tick; Update applies DPS once this
    /// reaches 1.
    /// </summary>
    private float mElapsedTimeForDps;
    /// <summary>
    /// Reference distance for the fast-start ramp in UpdateSpeed; Generate sets it to 175 rather
    /// than measuring the real distance.
    /// </summary>
    private float mFirstDistance;
    /// <summary>
    /// Set by CalculateSpeed; when true, UpdateSpeed boosts speed while the enemy is far from its
    /// target.
    /// </summary>
    private bool mHasFastStart;
    private float mMovementSpeed;
    /// <summary>
    /// Latches true once the enemy's z drops below 10 and is reset only by Generate.
    /// </summary>
    private bool mOutOfRange;
    private Number mMaxHealth;
    private Number mCurrentHealth;
    float MovementSpeed
    {
        get
        {
            // Scales base speed by the unslowed fraction and zeroes it outside the Play and
            // ShowPerks states, so enemies halt in any other game state. Example: base 6 with a
            // 0.5 reduction gives 3 during play.
            return mMovementSpeed * (1 - mEnemyAttackedEffect.SpeedReduction()) * (GamePlayManager.Instance.CurrentGameState == GameState.Play
                || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks ? 1 : 0);
        }
    }
    public Vector3 EnemyCenter
    {
        get
        {
            // Falls back to the transform position when Awake found no collider.
            return mColider != null ? mColider.bounds.center : transform.position;
        }
    }
    public bool OutOfRange
    {
        get
        {
            return mOutOfRange;
        }
    }
    public Number MaxHealth
    {
        get
        {
            return mMaxHealth;
        }
    }
    public Number CurrentHealth
    {
        get
        {
            return mCurrentHealth;
        }
    }
    public event UpdateCallBack OnUpdate;
    public delegate void UpdateCallBack();
    public event GetDamageCallBack OnDamaged;
    public delegate void GetDamageCallBack(Number damage);
    /// <summary>
    /// Derives base speed from the attack type and the integer value of ArmorType, and records
    /// whether the fast-start ramp applies. Example: a Gunner with armor value 2 gets 2 * (7 - 2) =
    /// 10, and a Bomber with armor value 2 gets 3 * (6 - 2) = 12.
    /// </summary>
    public float CalculateSpeed()
    {
        switch (AttackType)
        {
            case EnemyAttackType.RocketLuncher:
            // Unlisted attack types share the RocketLuncher formula.
            default:
                mHasFastStart = true;
                return (7 - (int)ArmorType);
            case EnemyAttackType.Gunner:
                mHasFastStart = true;
                return (2 * (7 - (int)ArmorType));
            case EnemyAttackType.Demolotion:
            case EnemyAttackType.Bomber:
                mHasFastStart = false;
                return (3 * (6 - (int)ArmorType));
            case EnemyAttackType.Boss:
                mHasFastStart = false;
                return (3);
        }
    }
    public bool IsShooter()
    {
        return AttackType == EnemyAttackType.Boss
            || AttackType == EnemyAttackType.Gunner
            || AttackType == EnemyAttackType.RocketLuncher;
    }
    public bool IsAlive()
    {
        return CurrentHealth > 0 ? true : false;
    }
    /// <summary>
    /// Reuses a pooled instance by hiding death and parachute visuals and resetting speed, reward,
    /// health, collider, mesh rotation and effects. It then places the enemy at ground level under
    /// startPosition and sets it moving toward a fresh target. Aerial or parachute spawns keep the
    /// start height as the agent's baseOffset.
    /// </summary>
    public void Generate(Transform startPosition, Number health, Number reward, EnemyInitializeType initType)
    {
        if (FallingEffect != null)
        {
            FallingEffect.SetActive(false);
        }
        if (DestroyEffect != null)
        {
            DestroyEffect.DontShow();
        }
        if (mParachute != null)
        {
            mParachute.gameObject.SetActive(false);
        }
        mMovementSpeed = CalculateSpeed();
        mOutOfRange = false;
        mReward = reward;
        mStartPosition = startPosition.position;
        // y is forced to 0 because height comes from the agent's baseOffset, set below.
        this.transform.position = new Vector3(mStartPosition.x, 0, mStartPosition.z);
        this.transform.localRotation = startPosition.rotation;
        EnemyMesh.transform.localRotation = mStartMeshRotation;
        mCurrentHealth = mMaxHealth = health;
        mColider.enabled = true;
        gameObject.SetActive(true);
        mNavigator.baseOffset = MovementType == EnemyMovementType.Airal || initType == EnemyInitializeType.Parachute ? startPosition.position.y : 0;
        // Must run before SetDestination and LookAt, which both read mTarget.
        SetTargetAndShootingTransform();
        mNavigator.SetDestination(mTarget);
        // Boss armor accelerates slowly (8), while every other armor reaches speed almost at once
        // (100).
        mNavigator.acceleration = (ArmorType == EnemyArmorType.Boss) ? 8 : 100;
        if (IndictorTransform == null)
        {
            IndictorTransform = this.transform;
        }
        this.transform.LookAt(mTarget);
        EnemyMesh.SetActive(true);
        GUIManager.Instance.GiveMeAPointer(this);
        mEnemyAttackedEffect.RemoveAllAddOn();
        ChangeEnemyState(EnemyState.Move);
        // Generate uses this fixed value and does not measure the actual distance to the target.
        mFirstDistance = 175;
        if (MovingSound != null)
        {
            PlaySound(MovingSound);
        }
        // Parachute spawns descend from baseOffset to the ground in the Initializing coroutine.
        if (initType == EnemyInitializeType.Parachute)
        {
            StartCoroutine(Initializing());
        }
        if (IsShooter())
        {
            foreach (EnemyGun gun in mGuns)
            {
                gun.Reload(this);
            }
        }
    }
    /// <summary>
    /// The moving sound is assigned as the source clip and looped. Any other clip plays once on top
    /// and turns looping off, so the moving loop ends after its current pass.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (clip == MovingSound)
        {
            mAudioSource.clip = clip;
            mAudioSource.Play();
            mAudioSource.loop = true;
        }
        else
        {
            mAudioSource.PlayOneShot(clip);
            mAudioSource.loop = false;
        }
    }
    /// <summary>
    /// Lowers baseOffset by 4 units per second, one step per physics tick, until it reaches zero,
    /// then tells the parachute it landed. Example: a start height of 12 takes about 3 seconds.
    /// </summary>
    IEnumerator Initializing()
    {
        if (mParachute != null)
        {
            mParachute.Release();
        }
        while (mNavigator.baseOffset > 0)
        {
            mNavigator.baseOffset -= 4 * Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        if (mParachute != null)
        {
            mParachute.Landing();
        }
    }
    /// <summary>
    /// Picks the stopping distance, the target row and the shooting threshold from the three
    /// AttackZone values. Index 2 is the default target row. For ranged types, the stopping
    /// distance is index 1 plus 10 per armor step above 1. The shooting start comes from index 0, 1
    /// or 2 depending on type.
    /// </summary>
    void SetTargetAndShootingTransform()
    {
        float targetZ = EnemyManager.Instance.AttackZone[2];
        float Shoothing = 0;
        switch (AttackType)
        {
            case EnemyAttackType.RocketLuncher:
                {
                    mNavigator.stoppingDistance = EnemyManager.Instance.AttackZone[1] + ((int)ArmorType - 1) * 10;
                    Shoothing = EnemyManager.Instance.AttackZone[0];
                    break;
                }
            case EnemyAttackType.Gunner:
                {
                    // Gunners begin shooting exactly where they stop. Example: AttackZone[1] of 40
                    // with armor value 3 gives 40 + 20 = 60.
                    mNavigator.stoppingDistance = Shoothing = EnemyManager.Instance.AttackZone[1] + ((int)ArmorType - 1) * 10;
                    break;
                }
            case EnemyAttackType.Demolotion:
            case EnemyAttackType.Bomber:
                {
                    Shoothing = EnemyManager.Instance.AttackZone[2];
                    break;
                }
            case EnemyAttackType.Boss:
                {
                    Shoothing = EnemyManager.Instance.AttackZone[0];
                    targetZ = EnemyManager.Instance.AttackZone[1];
                    break;
                }
            default:
                break;

        }
        // The int Random.Range excludes its maximum. A negative row therefore spreads targets over
        // x from -10 to 9 only; otherwise x spans -15 to 14 and z jitters by -7 to 6.
        mTarget = targetZ < 0 ?
            new Vector3(Random.Range(-10, 10), 0, targetZ) :
            new Vector3(Random.Range(-15, 15), 0, targetZ + Random.Range(-7, 7));
        // Boss armor always heads to the center of the row.
        if (ArmorType == EnemyArmorType.Boss)
        {
            mTarget = new Vector3(0, 0, targetZ);
        }
        mShootingStart = Shoothing;
    }
    public void ChangeShootingState(bool Shoot)
    {
        foreach (EnemyGun gun in mGuns)
        {
            if (Shoot)
            {
                gun.Shoot();
            }
            else
            {
                gun.StopShooting();
            }
        }
    }
    /// <summary>
    /// Returns the enemy to the stored spawn position and resumes movement toward the same target.
    /// </summary>
    public void PushBack()
    {
        transform.position = mStartPosition;
        ChangeEnemyState(EnemyState.Move);
    }
    /// <summary>
    /// Stores the state before calling its handler. When a handler chains into another state (Kill
    /// to Died, AttackToBase to Died or BackInPool), mState ends as the last one.
    /// </summary>
    public void ChangeEnemyState(EnemyState state)
    {
        mState = state;
        switch (state)
        {
            case EnemyState.Move:
                {
                    Move();
                    break;
                }
            case EnemyState.Stop:
                {
                    Stop();
                    break;
                }
            case EnemyState.AttackTobase:
                {
                    AttackToBase();
                    break;
                }
            case EnemyState.Killed:
                {
                    Kill();
                    break;
                }
            case EnemyState.Died:
                {
                    Die();
                    break;
                }
            case EnemyState.BackInPool:
                {
                    Destroy();
                    break;
                }
            case EnemyState.RunAway:
                {
                    RunAway();
                    break;
                }
        }
    }
    /// <summary>
    /// Called by Update once the enemy reaches its target row: ranged attackers halt there and the
    /// others attack the base.
    /// </summary>
    void StateMovementCheck()
    {
        switch (AttackType)
        {
            case EnemyAttackType.RocketLuncher:
            case EnemyAttackType.Gunner:
                {
                    ChangeEnemyState(EnemyState.Stop);
                    break;
                }
            case EnemyAttackType.Demolotion:
            case EnemyAttackType.Bomber:
            case EnemyAttackType.Boss:
                {
                    ChangeEnemyState(EnemyState.AttackTobase);
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// An active EMP stops every gun; otherwise ranged types fire. This runs every frame past
    /// mShootingStart, so firing resumes once the EMP wears off.
    /// </summary>
    void StateShootingCheck()
    {
        if (!mEnemyAttackedEffect.IsAnyEmpAvailable())
        {
            switch (AttackType)
            {
                case EnemyAttackType.RocketLuncher:
                case EnemyAttackType.Gunner:
                case EnemyAttackType.Boss:
                    {
                        ChangeShootingState(true);
                        break;
                    }
                case EnemyAttackType.Demolotion:
                case EnemyAttackType.Bomber:
                    {
                        break;
                    }
            }
        }
        else
        {
            ChangeShootingState(false);
        }
    }
    /// <summary>
    /// Example: armor value 1 gives 10, and armor value 3 gives 10 + 2 * 15 = 40.
    /// </summary>
    public Number BaseDamage { get { return 10 + ((int)ArmorType - 1) * 15; } }

    /// <summary>
    /// Demolition enemies die and hit the base directly. Bombers hand their damage to
    /// EnemyBombDroper and return to the pool with no death sequence. The boss damages the base
    /// once and stays in AttackTobase, so Update stops re-checking its movement.
    /// </summary>
    void AttackToBase()
    {
        Number Damage = BaseDamage;
        if (AttackType == EnemyAttackType.Demolotion)
        {
            // Entering Died first clears health and removes the enemy from the warfare list before
            // the base is hit.
            ChangeEnemyState(EnemyState.Died);
            GamePlayManager.BaseGetDamage(Damage, AttackType == EnemyAttackType.Boss);
        }
        else if (AttackType == EnemyAttackType.Bomber)
        {
            EnemyBombDroper.Instance.DropABomb(Damage);
            ChangeEnemyState(EnemyState.BackInPool);
        }
        else if (AttackType == EnemyAttackType.Boss)
        {
            GamePlayManager.BaseGetDamage(Damage, AttackType == EnemyAttackType.Boss);
        }
    }
    void Move()
    {
        mNavigator.isStopped = false;
    }
    void Stop()
    {
        mNavigator.isStopped = true;
    }
    /// <summary>
    /// Reports the kill and pays the reward at the enemy's screen position; a boss kill also clears
    /// every other enemy before the death sequence starts.
    /// </summary>
    void Kill()
    {
        EnemyManager.Instance.AnEnemyKilled(this);
        GamePlayManager.Instance.AddCoin(mReward, GunManager.Instance.GunCamera.WorldToScreenPoint(transform.position));
        if (ArmorType == EnemyArmorType.Boss)
        {
            EnemyManager.Instance.KillAllEnemy(false);
        }
        ChangeEnemyState(EnemyState.Died);
    }
    /// <summary>
    /// Last step of every return to the pool. An enemy still alive here, such as a bomber or a
    /// runaway, is first cleared from EnemyManager's warfare list.
    /// </summary>
    void Destroy()
    {
        if (IsAlive())
        {
            RemoveEnemy();
        }
        mNavigator.baseOffset = 0;
        gameObject.SetActive(false);
        EnemyPool.JobsDone(this);
    }
    /// <summary>
    /// Zeroing health makes IsAlive false, which halts the rest of Update and hides the effect
    /// visuals.
    /// </summary>
    void RemoveEnemy()
    {
        mEnemyAttackedEffect.RemoveAllAddOn();
        mCurrentHealth = 0;
        if (IsShooter())
        {
            ChangeShootingState(false);
        }
        mColider.enabled = false;
        EnemyManager.Instance.RemoveEnemyFromWarfareEnemies(this);
    }
    void Die()
    {
        RemoveEnemy();
        StartCoroutine(Dying());
    }
    /// <summary>
    /// Update sends the enemy back to the pool once it is within 2 units of this point.
    /// </summary>
    void RunAway()
    {
        mTarget = EnemyManager.Instance.GiveMeRunawayPoint().position;
        mNavigator.SetDestination(mTarget);
        mNavigator.isStopped = false;
    }
    /// <summary>
    /// Non-heavy aerial enemies spin and sink 0.2 units per physics tick until baseOffset drops
    /// below zero; from height 12 that takes about 61 ticks. Explosion, shake and effects then
    /// play, with a decal only when grounded. The mesh hides after 0.3 seconds and the object
    /// returns to the pool 3 seconds later.
    /// </summary>
    IEnumerator Dying()
    {
        if (MovementType == EnemyMovementType.Airal && ArmorType != EnemyArmorType.Heavy)
        {
            if (FallingEffect != null)
            {
                FallingEffect.SetActive(true);
            }
            while (mNavigator.baseOffset >= 0f)
            {
                EnemyMesh.transform.Rotate(new Vector3(0, 0, RotateForFall));
                mNavigator.baseOffset -= 0.2f;
                yield return new WaitForFixedUpdate();
            }
            EnemyMesh.SetActive(false);
            if (FallingEffect != null)
            {
                FallingEffect.SetActive(false);
            }
        }
        if (ExplosinSound != null)
        {
            PlaySound(ExplosinSound);
        }
        if (mNavigator.baseOffset <= 0)
        {
            GameEffectManager.CreatDecal(transform);
        }
        DestroyEffect.Show(2f);
        CameraShake.EnemyKilled();
        // An explosion within 15 units of the foreground z triggers the near-explosion screen
        // effect.
        if ((transform.position.z - GamePlayManager.Instance.ForGroundPos.position.z) < 15)
        {
            GUIEffectManager.NearEnemyExplode();
        }
        mNavigator.isStopped = true;
        yield return new WaitForSeconds(0.3f);
        EnemyMesh.SetActive(false);
        yield return new WaitForSeconds(3);
        ChangeEnemyState(EnemyState.BackInPool);
    }
    /// <summary>
    /// Clamps health at zero so overkill never goes negative, and enters Killed at zero. OnDamaged
    /// still receives the full, unclamped damage value.
    /// </summary>
    public void GetDamage(Number damage)
    {
        mCurrentHealth = (mCurrentHealth - damage < 0) ? 0 : mCurrentHealth - damage;
        if (mCurrentHealth <= 0)
        {
            ChangeEnemyState(EnemyState.Killed);
        }
        GetDamageCallBack handler = OnDamaged;
        if (handler != null)
            handler(damage);
    }
    /// <summary>
    /// Hit flash that enlarges the mesh by 0.1 and swaps to the hit material for 0.05 seconds, then
    /// undoes both. The realtime wait keeps it working when the time scale is zero.
    /// </summary>
    public IEnumerator Damaging()
    {
        SoundManager.PlayHitEnemy();
        EnemyMesh.transform.localScale += Vector3.one * 0.1f;
        MeshRenderer.material = EnemyManager.Instance.EnemyHitMaterial;
        yield return new WaitForSecondsRealtime(0.05f);
        EnemyMesh.transform.localScale -= Vector3.one * 0.1f;
        MeshRenderer.material = mDefaultMaterial;
    }
    public void GetAttack(GunData data)
    {
        // Applies the global boost; for example, 20 damage with a boost of 1.5 deals 30.
        Number Damage = data.Damage * GamePlayManager.Instance.DamageBoost;
        StartCoroutine(Damaging());
        mEnemyAttackedEffect.Register(data.EffectDuration, data.EffectType, data.EffectDPS, data.SpeedReduction, data.EMP);
        GetDamage(Damage);
    }
    /// <summary>
    /// Hands out 1% of the remaining reward and keeps the rest, so each call yields less. Example:
    /// 1000 gives 10 and leaves 990.
    /// </summary>
    public Number ShareReward()
    {
        Number Reward = mReward / 100;
        mReward -= Reward;
        return Reward;
    }
    /// <summary>
    /// Unlike the GunData overload, this path applies no damage boost and no hit flash.
    /// </summary>
    public void GetAttack(Number damage, AttackEffect effect = AttackEffect.Nothing, float effectTime = 0, float dps = 0, float speedReduction = 0, bool Emp = false)
    {
        mEnemyAttackedEffect.Register(effectTime, effect, dps, speedReduction, Emp);
        GetDamage(damage);
    }
    /// <summary>
    /// Caches components once per instance, including inactive child guns and the inactive
    /// parachute, for reuse across pool cycles.
    /// </summary>
    private void Awake()
    {
        mDefaultMaterial = MeshRenderer.material;
        mParachute = GetComponentInChildren<Parachute>(true);
        mNavigator = GetComponent<NavMeshAgent>();
        mColider = GetComponent<Collider>();
        mStartMeshRotation = EnemyMesh.transform.localRotation;
        mGuns = GetComponentsInChildren<EnemyGun>(true);
        mAudioSource = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Effect visuals refresh even after death so they switch off. For living enemies, Update
    /// checks range, air height, target and shooting rows, runaway arrival, facing, speed and
    /// damage over time, then raises OnUpdate.
    /// </summary>
    private void Update()
    {
        SetEffectVisuality();
        if (!IsAlive())
        {
            return;
        }
        if (transform.position.z < 10)
        {
            mOutOfRange = true;
        }
        if (MovementType == EnemyMovementType.Airal && mState == EnemyState.Move)
        {
            SetAiralEnemyHeight(Time.deltaTime);
        }
        // Entering Stop keeps both checks running, so the shooting check re-evaluates EMP every
        // frame.
        if (mState == EnemyState.Move || mState == EnemyState.Stop)
        {
            if (transform.position.z <= mTarget.z)
            {
                StateMovementCheck();
            }
            if (transform.position.z <= mShootingStart)
            {
                StateShootingCheck();
            }
        }
        if (mState == EnemyState.RunAway && mNavigator.remainingDistance <= 2)
        {
            ChangeEnemyState(EnemyState.BackInPool);
        }
        // Stopped enemies turn toward the foreground at up to 50 degrees per second unless frozen.
        if (mState == EnemyState.Stop && !mEnemyAttackedEffect.IsEffectAvailable(AttackEffect.Freeze))
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation,
                Quaternion.LookRotation(GamePlayManager.Instance.ForGroundPos.position - transform.position), 50 * Time.deltaTime);
        }
        UpdateSpeed();
        if (mEnemyAttackedEffect.IsAnyAttackAvailable())
        {
            if (mEnemyAttackedEffect.IsAnyDamageEffectAvailable())
            {
                // DPS is applied in whole-second ticks. The counter resets while no damage effect
                // is active, so a new effect waits a full second before its first tick.
                if (mElapsedTimeForDps >= 1)
                {
                    GetDamage(mEnemyAttackedEffect.DPS());
                    mElapsedTimeForDps = 0;
                }
                else mElapsedTimeForDps += Time.deltaTime;
            }
            else mElapsedTimeForDps = 0;
            mEnemyAttackedEffect.Update(Time.deltaTime);
        }
        UpdateCallBack handler = OnUpdate;
        if (handler != null)
            handler();
    }
    /// <summary>
    /// With fast start, speed is multiplied by 3 * remaining / 175 clamped to 1..3. Triple speed
    /// applies at 175 or more units, falling to base speed at about 58.3 units. Example: 100 units
    /// remaining gives a factor of about 1.71.
    /// </summary>
    void UpdateSpeed()
    {
        mNavigator.speed = (mHasFastStart ? (MovementSpeed * Mathf.Clamp((3 * mNavigator.remainingDistance) / (mFirstDistance), 1, 3)) : MovementSpeed);
    }
    void SetAiralEnemyHeight(float deltaTime)
    {
        // Moves baseOffset toward 12 at 1.5 units per second; since Sign never returns zero, the
        // height keeps hovering around 12 once reached.
        mNavigator.baseOffset += Mathf.Sign(12 - mNavigator.baseOffset) * deltaTime * 1.5f;
    }
    void SetEffectVisuality()
    {
        // Effect objects show only while the enemy is alive.
        FreezeObject.SetActive(mEnemyAttackedEffect.IsEffectAvailable(AttackEffect.Freeze) && IsAlive());
        PosionObject.SetActive(mEnemyAttackedEffect.IsEffectAvailable(AttackEffect.Poison) && IsAlive());
        EmpObject.SetActive(mEnemyAttackedEffect.IsEffectAvailable(AttackEffect.Emp) && IsAlive());
        BashObject.SetActive(mEnemyAttackedEffect.IsEffectAvailable(AttackEffect.Bash) && IsAlive());
    }
}
