/*
 * Acts as the scene-wide singleton that owns every Gun under this object. When the game starts, it
 * gives each gun its GunBasicData and index from UnlockOrder, and it rotates the movable mount in
 * auto-aim mode. It sums DPS across the active guns and relays upgrade events. It also starts and
 * stops the main gun as the target is set and cleared. It saves and loads each gun's level as the
 * data client, keyed by the GunType name. mGuns is filled only in OnGameStarted, so the static
 * helpers and the shooting methods need that event to have fired first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static MathHelper;

public class GunManager : MonoBehaviour, IDataClient
{
    private static GunManager mInstance;
    public GunBasicData[] UnlockOrder;
    public GameObject MoveAbleGun;
    public Transform Target;
    public float GunRotationSpeed = 50;
    public Camera GunCamera;
    public Gun MainGun;
    private Quaternion mRotation;
    private Gun[] mGuns;
    private bool mIsAutoAiming = false;
    /// <summary>
    /// True while a target set by SetTarget is held; ResetTarget clears it.
    /// </summary>
    private bool mInTarget = false;

    public static GunManager Instance { get { return mInstance; } }

    public bool InTarget { get { return mInTarget; } }

    public delegate void GunUpgradeCallBack(Gun gun);

    public static event GunUpgradeCallBack OnGunUpgrade;

    public delegate void GunUpgradeAvailableCallBack(Gun gun);

    public static event GunUpgradeAvailableCallBack OnUpgradeAvailable;
    void Awake()
    {
        mInstance = this;

    }

    void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    public static Number MainGunBonusDps()
    {
        Number result = 0;
        foreach (Gun gun in Instance.mGuns)
        {
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                // Each active gun other than the MG adds (floor(level/10) + 1) x base DPS; a level
                // 10 gun with base 15 adds 30. This sum feeds the MG's DPS multiplier.
                result += (Mathf.Floor(gun.BasicData.Level / 10f) + 1) * (double)gun.BasicData.GunBaseDPS;
            }
        }
        return result;
    }

    public static Number TotalGunDps()
    {
        Number result = 0;
        foreach (Gun gun in Instance.mGuns)
        {
            if (gun.gameObject.activeSelf)
            {
                // Rebinds each gun's data before reading Dps, so the total reflects current levels
                // even for guns that are not shooting.
                gun.GunProperty.SetData(gun);
                result += gun.GunProperty.Dps;
            }
        }

        return result;
    }

    public static Number MainGunDps()
    {
        Instance.MainGun.GunProperty.SetData(Instance.MainGun);
        return Instance.MainGun.GunProperty.Dps;
    }

    private void OnGameStarted()
    {
        // Passing true includes inactive children, which is what lets locked, hidden guns be found
        // and given their data.
        mGuns = gameObject.GetComponentsInChildren<Gun>(true);
        for (int i = 0; i < UnlockOrder.Length; i++)
        {
            // The index in UnlockOrder becomes the gun's index. A type with no matching child gun
            // makes GetGunWithType return null and this call throw.
            GetGunWithType(UnlockOrder[i].Type).SetBasicData(UnlockOrder[i], i);
        }

        // Subscribes only after the game has started, so scene changes before that point do not
        // toggle the camera.
        GameManager.OnScensChanged += OnScensChanged;
    }

    public Gun GetGunWithType(GunType type)
    {
        return mGuns.FirstOrDefault(x => x.typeOfGun == type);
    }

    public static void GunUpgrade(GunType type)
    {
        if (OnGunUpgrade != null)
        {
            // Listeners are notified before the guns refresh, so the upgraded gun may still be
            // inactive when they receive it.
            OnGunUpgrade(Instance.GetGunWithType(type));
        }
        
        foreach(Gun gun in Instance.mGuns)
        {
            gun.Refresh(type);
        }
    }

    public Transform SetTarget(Vector3 target)
    {
        mInTarget = true;
        Target.position = target;
        // Setting a target also fires the main gun; the IsShooting check stops a second shooting
        // coroutine from being started.
        if (!MainGun.IsShooting)
            MainGun.StartShooting();
        return Target;
    }

    public Transform ResetTarget()
    {
        mInTarget = false;
        // The local position (0, 0, 200) parks the aim point 200 units straight ahead of the
        // parent.
        Target.localPosition = new Vector3(0, 0, 200);
        if (MainGun.IsShooting)
            MainGun.StopShooting();
        return Target;
    }

    private void OnScensChanged(Scenes scenes)
    {
        if (scenes == Scenes.Game)
        {
            GunCamera.gameObject.SetActive(true);
        }
        else
        {
            GunCamera.gameObject.SetActive(false);
        }

        // The mount's rotation is reset on every scene change, whatever the scene.
        ChangeRotation(Vector3.zero);
    }

    public void UpgradeAvailable(Gun gun)
    {
        if (OnUpgradeAvailable != null)
        {
            OnUpgradeAvailable(gun);
        }
    }

    public void StartShooting()
    {
        foreach (Gun gun in mGuns)
        {
            // The MG is skipped because it fires only through SetTarget and ResetTarget; only
            // active guns, which are the unlocked ones, are started or stopped.
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                gun.StartShooting();
            }
        }
    }

    public void StopShooting()
    {
        foreach (Gun gun in mGuns)
        {
            if (gun.gameObject.activeSelf && gun.typeOfGun != GunType.MG)
            {
                gun.StopShooting();
            }
        }
    }

    /// <summary>
    /// Chage Targeting 
    /// </summary>
    /// <param name="auto"></param>
    public static void ChangeAimingMode(bool auto)
    {
        Instance.mIsAutoAiming = auto;
    }
    /// <summary>
    /// Changes The Guns Direction
    /// </summary>
    /// <param name="angel"></param>
    public void ChangeRotation(Vector3 angel)
    {
        MoveAbleGun.transform.eulerAngles = angel;
    }

    void Update()
    {
        if (mIsAutoAiming)
        {
            // Turning on auto-aim while perks are shown switches the game back to play.
            if (GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks)
                GamePlayManager.Instance.ChangeGameState(GameState.Play);
            // With no enemy, the aim point falls back to 200 units ahead of this object along
            // world z.
            Vector3 target = EnemyManager.NearestEnemy(transform) != null ? EnemyManager.NearestEnemy(transform).EnemyCenter
                : new Vector3(transform.position.x, transform.position.y, transform.position.z + 200);
            Vector3 difrence = target - MoveAbleGun.transform.position;
            mRotation = Quaternion.LookRotation(difrence);
            // Turns at most GunRotationSpeed degrees per second; the default of 50 means a
            // 90-degree turn takes 1.8 seconds.
            MoveAbleGun.transform.rotation = Quaternion.RotateTowards(MoveAbleGun.transform.rotation, mRotation, GunRotationSpeed * Time.deltaTime);
        }
    }

    #region DataManager
    void IDataClient.LoadDefaults()
    {
        for (int i = 0; i < UnlockOrder.Length; i++)
        {
            // By default the first gun in unlock order starts at level 1, and every other gun
            // starts at 0, which means locked.
            if (i == 0)
                UnlockOrder[i].ChangeLevel(1, true);
            else
                UnlockOrder[i].ChangeLevel(0, true);
        }
    }

    void IDataClient.LoadData(Version serializationVersion, Dictionary<string, object> data)
    {
        foreach (KeyValuePair<string, object> item in data)
        {
            // Keys must match a GunType name in UnlockOrder, otherwise FirstOrDefault returns null
            // and this call throws; the boxed value must be an int for the cast to succeed.
            UnlockOrder.FirstOrDefault(x => x.Type.ToString() == item.Key).ChangeLevel((int)item.Value, true);
        }
    }

    void IDataClient.SaveData(ref Dictionary<string, object> data)
    {
        foreach (var item in UnlockOrder)
        {
            // The key is the GunType name, the same key LoadData matches on.
            data[item.Type.ToString()] = item.Level;
        }
    }

    void IDataClient.Startup()
    {
    }
    #endregion
}
