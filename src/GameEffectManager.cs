/*
 * Singleton that spawns explosion decals matching the terrain type set through the static
 * SetTerrainType, and plays the atomic bomb effect when PerkManager reports that perk activated.
 * Decals are parented under this object and destroyed after the same delay they are shown for.
 */
using UnityEngine;

public class GameEffectManager : MonoBehaviour
{
    private static GameEffectManager mInstance;
    public GameEffect ExplosionDecal;
    public GameEffect WaterExplosion;
    public GameEffect AtomicBomb;
    public static GameEffectManager Instance { get { return mInstance; } }

    private static TerrainType mTerrainType;
    private bool Initialized;
    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        PerkManager.Instance.OnActivated += OnActivated;
        // Marks that the perk subscription exists, so OnDestroy only unsubscribes when Start has
        // run.
        Initialized = true;
    }

    private void OnActivated(Perk perk)
    {
        if(perk.Type == PerksType.AtomeBomb)
        {
            AtomicBomb.Show(2);
        }
    }

    private void OnDestroy()
    {
        if(Initialized)
        {
            PerkManager.Instance.OnActivated -= OnActivated;
        }
    }

    public static void CreatDecal(Transform trans)
    {
        // The terrain type is static, so it carries over between scenes; any type besides Land and
        // Water spawns nothing.
        switch (mTerrainType)
        {
            case TerrainType.Land:
                GameEffect decal = Instantiate(Instance.ExplosionDecal, trans.position, trans.rotation, Instance.transform);
                decal.Show(300);
                // The destroy delay matches the Show time, so the decal is removed when its
                // display ends.
                Destroy(decal.gameObject, 300);
                break;
            case TerrainType.Water:
                decal = Instantiate(Instance.WaterExplosion, trans.position, trans.rotation, Instance.transform);
                decal.Show(30);
                Destroy(decal.gameObject, 30);
                break;

            default:
                break;
        }

    }

    public static void SetTerrainType(TerrainType type)
    {
        mTerrainType = type;
    }
}
