/*
 * Offers at most one gem gift at a time and records which one-off gifts were claimed. On every
 * scene change CreateGift picks the InstaElrobexGift, then the TelegramElrobexGift while
 * unclaimed, or else a video gift if its ad is ready. Gift.Claim opens the link or plays the ad.
 * Reward then adds the gems and calls CliamGift, which saves the claim and raises OnGiftClaimed.
 * Start loads the claimed flags from PlayerPrefs.
 */
using UnityEngine;

public class GiftManager : MonoBehaviour
{
    static GiftManager mInstance;
    public static GiftManager Instance => mInstance;

    public Sprite InstaSign;
    public Sprite VideoSign;
    public Sprite TelegramSign;

    bool mInstagramClaimedElrobex;
    bool mTelegramClaimedZentebex;

    Gift mCurrentGift;

    public static GiftClaimCallBack OnGiftClaimed;
    private void Awake()
    {
        mInstance = this;
    }

    public Gift CurrentGift => mCurrentGift;

    void CreateGift()
    {
        // A gift is picked afresh on every scene change, so a claimed one is not offered again.
        mCurrentGift = null;
        // Players below stage 4 get no gift.
        if (Player.Instance.StageNumber < 4)
            return;

        if (!mInstagramClaimedElrobex)
            mCurrentGift = new Gift() { type = GiftType.InstaElrobexGift, Icon = InstaSign, Amount = 5 };
        else if (!mTelegramClaimedZentebex)
            mCurrentGift = new Gift() { type = GiftType.TelegramElrobexGift, Icon = TelegramSign, Amount = 5 };
        else if (AdManager.VideoAvailable(RewardAddType.FreeGem))
            mCurrentGift = new Gift() { type = GiftType.VideoGift, Icon = VideoSign, Amount = Random.Range(3, 5) };
    }

    /// <summary>
    /// True when CreateGift picked a gift on the last scene change.
    /// </summary>
    public bool CheckForGift()
    {
        return mCurrentGift != null;
    }

        public static void CliamGift(GiftType gift,int gemAmount)
    {
        switch (gift)
        {
            case GiftType.InstaElrobexGift:
                Instance.mInstagramClaimedElrobex = true;
                // Start reads these flags back on later launches; a video gift stores nothing, so
                // it can be offered again.
                PlayerPrefs.SetInt("Instagram", 1);
                break;
            case GiftType.TelegramElrobexGift:
                Instance.mTelegramClaimedZentebex = true;
                PlayerPrefs.SetInt("Telegram", 1);
                break;
            case GiftType.VideoGift:
                break;
        }

        PlayerPrefs.Save();
        OnGiftClaimed?.Invoke(gift, gemAmount);
    }

    void Start()
    {
        // Only this market reads saved claims; every other market marks both link gifts as
        // claimed, which leaves only video gifts. A missing key reads as 0, so a fresh install
        // counts as unclaimed.
        if (MarketManager.Instance.CurrentMarket == Markets.CafeBazzar)
        {
            mInstagramClaimedElrobex = PlayerPrefs.GetInt("Instagram") == 1 ? true : false;
            mTelegramClaimedZentebex = PlayerPrefs.GetInt("Telegram") == 1 ? true : false;
        }
        else
        {
            mInstagramClaimedElrobex = true;
            mTelegramClaimedZentebex = true;
        }

        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnScensChanged(Scenes scenes)
    {
        CreateGift();
    }

    public delegate void GiftClaimCallBack(GiftType type,int gemAmount);
}

public class Gift
{
    public GiftType type;
    public Sprite Icon;
    public int Amount;

    public void Reward(Vector3 pos)
    {
        // Gems are granted first, and then the claim is recorded and announced.
        Player.AddGem(Currency.GemSack(Amount), pos);
        GiftManager.CliamGift(type, Amount);
    }

    public void Claim(Vector3 pos)
    {
        switch (type)
        {
            // A video gift is rewarded once its FreeGem ad has been watched.
            case GiftType.VideoGift:
                AdManager.ShowAdd(RewardAddType.FreeGem, () => Reward(pos));
                break;
            case GiftType.InstaElrobexGift:
                // A link gift is rewarded as soon as its link is opened.
                Application.OpenURL("https://www.instagram.com/examplestudio/");
                Reward(pos);
                break;
            case GiftType.TelegramElrobexGift:
                Application.OpenURL("https://t.me/examplestudio");
                Reward(pos);
                break;
        }
    }
}
