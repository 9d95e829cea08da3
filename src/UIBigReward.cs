/*
 * Queues reward pop-ups and plays them one at a time on a CanvasGroup. ShowReward enqueues a
 * reward and makes the group take clicks. CheckForNextReward starts ShowNext only when nothing is
 * showing, and ShowNext calls it again when done, so rewards play in arrival order. Each pop-up
 * fades in, waits for a click if it is a level-up, holds for up to 3 seconds and fades out.
 * Level-ups from LevelUpManager arrive through OnLevelUp as gem rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBigReward : MonoBehaviour
{

    public Text AmountText;
    public Image RewardIcone;
    public GameObject CountLayout;
    public GameObject LevelUpObject;
    public Text ExplainText;
    CanvasGroup mCanvasGroup;

    private Queue<RewardInfo> mQueue = new Queue<RewardInfo>();
    private bool mInProgress;
    private bool mIsSkipped;
    private bool mLootBoxAvailable;

    private bool mInitialized;

    public void ShowReward(Number numberAmount, int intAmount, Sprite image, bool isLevelUp = false)
    {
        // Clicks are enabled as soon as a reward is queued. They are disabled again only once the
        // queue has emptied.
        mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = true;
        mQueue.Enqueue(new RewardInfo() { Icone = image, NumberAmount = numberAmount, IntAmount = intAmount, IsLevelUp = isLevelUp });
        CheckForNextReward();
    }

    IEnumerator ShowNext()
    {
        SoundManager.PlayReward();
        mIsSkipped = false;
        mInProgress = true;
        float timeElapesed = 0;
        var reward = mQueue.Dequeue();
        // A level-up brings a loot box, so its pop-up waits to be clicked, which claims the box.
        mLootBoxAvailable = reward.IsLevelUp;
        SetRewardInfo(reward);
        while (mCanvasGroup.alpha < 1)
        {
            // Adds 0.1 every 0.05 real seconds, so a fade from 0 takes about ten steps, roughly
            // 0.5 s.
            mCanvasGroup.alpha += 0.1f;
            yield return new WaitForSecondsRealtime(0.05f);
        }
        while (!mIsSkipped && mLootBoxAvailable)
        {
            yield return new WaitForEndOfFrame();
        }
        // Time.deltaTime is scaled, so while the time scale is 0 this hold does not end without a
        // click.
        while (!mIsSkipped && timeElapesed < 3)
        {
            timeElapesed += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        while (mCanvasGroup.alpha > 0)
        {
            mCanvasGroup.alpha -= 0.1f;
            yield return new WaitForSecondsRealtime(0.05f);
        }
        mInProgress = false;
        if (mQueue.Count <= 0)
        {
            mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = false;
        }
        CheckForNextReward();
    }

    private void SetRewardInfo(RewardInfo info)
    {
        // The count row is hidden when both amounts are zero.
        CountLayout.SetActive(info.IntAmount != 0 || info.NumberAmount != 0);
        LevelUpObject.SetActive(info.IsLevelUp);
        RewardIcone.sprite = info.Icone;
        // A zero Number amount falls back to the int amount. OnLevelUp passes 0 and the gem count,
        // so the gem count is shown.
        AmountText.text = info.NumberAmount == 0 ? info.IntAmount.ToString() : info.NumberAmount.ToString();
        ExplainText.text = Setting.Instance.CurrentLanguage == Language.Fa ? string.Format("به سطح {0} رسيدي", LevelUpManager.Level) : string.Format("You Reached Level {0}", LevelUpManager.Level);
    }

    void CheckForNextReward()
    {
        if (!mInProgress && mQueue.Count > 0)
        {
            StartCoroutine(ShowNext());
        }
    }

    struct RewardInfo
    {
        public Number NumberAmount;
        public int IntAmount;
        public Sprite Icone;
        public bool IsLevelUp;
    }

    void Start()
    {
        LevelUpManager.OnLevelUp += OnLevelUp;
        mCanvasGroup = GetComponent<CanvasGroup>();
        mCanvasGroup.blocksRaycasts = mCanvasGroup.interactable = false;
        // Marks Start as done so OnDestroy unsubscribes only a handler that was actually added.
        mInitialized = true;
    }

    private void OnLevelUp(Currency reward)
    {
        ShowReward(0, reward.Gems, RewardShowingManager.Instance.GemImage, true);
    }

    public void Reward_OnClick()
    {
        // A click ends both the loot-box wait and the timed hold, and claims the box.
        mLootBoxAvailable = false;
        AvailableLootBoxManager.Instance.Claim();
        mIsSkipped = true;
    }

    private void OnDestroy()
    {
        if(mInitialized)
        LevelUpManager.OnLevelUp -= OnLevelUp;
    }
    
}
