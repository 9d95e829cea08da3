/*
 * Keeps one pre-placed LootBox and one icon per lootBoxType, both looked up by the enum's integer
 * value. Start closes every box and hides the loot camera; CreateNew shows the camera, opens the
 * matching box and raises OnLootBoxOpend; LootVeiwed hides the camera again.
 */
using UnityEngine;

public class LootBoxManager : MonoBehaviour
{
    public delegate void LootOpenLootBoxCallBack(LootBox loot);
    public static event LootOpenLootBoxCallBack OnLootBoxOpend;
    private static LootBoxManager mInstance;
    public static LootBoxManager Instance { get { return mInstance; } }
    public Sprite[] Icon;
    public LootBox[] Boxes;
    public GameObject LootCamera;

    void Awake()
    {
        mInstance = this;
    }

    public void CreateNew(lootBoxType type)
    {
        LootCamera.SetActive(true);
        // Boxes and Icon must be ordered to match the enum values.
        LootBox Loot = Boxes[(int)type];
        Loot.Open(type);
        if (OnLootBoxOpend != null)
            OnLootBoxOpend.Invoke(Loot);
    }

    // Use this for initialization
    void Start()
    {
        LootCamera.SetActive(false);
        foreach (LootBox box in Boxes)
        {
            box.Close();
        }
    }

    public Sprite LootBoxIcon(lootBoxType type)
    {
        return Icon[(int)type];
    }

    public void LootVeiwed()
    {
        LootCamera.SetActive(false);
    }

}
