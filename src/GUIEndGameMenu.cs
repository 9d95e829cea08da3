/*
 * End-of-stage window. ShowState opens it invisible, with both counters at zero, and sets the
 * result text, the layouts and the language objects. It then fades the window in and animates the
 * stars counter and then the coin counter. A win waits two seconds before the fade and sound, and
 * a loss does not wait. The optional ad doubles the coin reward and re-animates only the coin
 * counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIEndGameMenu : UIWindow
{
    public Text ExplainText;

    public UICurrencyCounter CoinText;
    public UICurrencyCounter GearText;

    public CanvasGroup WindowCanvasGroup;

    public GameObject VictoryLayout;
    public GameObject DefeatLayout;

    public GameObject VideoButton;

    public GameObject[] FarsiObject;
    public GameObject[] EnglishObject;

    GameReward mReward;
    GameState mState;
    bool mAdWatched;

    public void ShowState(GameState state, GameReward reward)
    {
        mState = state;
        OpenWindow();
        WindowCanvasGroup.alpha = 0;

        GearText.Change(0, false);
        CoinText.Change(0, false);

        mReward = reward;

        StartCoroutine(Opening(state == GameState.Win ? 2 : 0));

        var win = Setting.Instance.CurrentLanguage == Language.En ? "YOU WIN" : "موفق شدید";
        var loose = Setting.Instance.CurrentLanguage == Language.En ? "GAME OVER" : "باختید";

        ExplainText.text = state == GameState.Win ? win : loose;

        VictoryLayout.SetActive(state == GameState.Win);
        DefeatLayout.SetActive(!(state == GameState.Win));

        // The ad button needs an available ad, coins above a tenth of the stage gold (over 50 for
        // 500 gold) and no earlier watch; this class never resets mAdWatched.
        VideoButton.SetActive(AdManager.VideoAvailable(RewardAddType.DoubleCoin) && mReward.Coin > (GameManager.Instance.CurrentStage.StageGold / 10) && !mAdWatched);

        // EnglishObject is indexed up to FarsiObject's length, so it must hold at least as many
        // entries.
        for (int i = 0; i < FarsiObject.Length; i++)
        { 
            FarsiObject[i].SetActive(Setting.Instance.CurrentLanguage == Language.Fa);
            EnglishObject[i].SetActive(Setting.Instance.CurrentLanguage == Language.En);
        }
    }

    public void Continue_OnClick()
    {
        GamePlayManager.Instance.QuitGame();
    }

    public void WatchVideo_OnClick()
    {
        mAdWatched = true;
        VideoButton.SetActive(false);
        AdManager.ShowAdd(RewardAddType.DoubleCoin, () => DoubleCoin());
    }

    void DoubleCoin()
    {
        mReward.DoubleCoin();
        StartCoroutine(Counting(true));
    }

    IEnumerator Counting(bool coinOnly)
    {
        yield return new WaitForSecondsRealtime(0.5f);

        if(!coinOnly)
            GearText.Change(mReward.Stars,true);

        yield return new WaitForSecondsRealtime(0.2f);

        CoinText.Change(mReward.Coin, true);
    }

    IEnumerator Opening(float waitTime)
    {
        yield return new  WaitForSecondsRealtime(waitTime);

        if(mState == GameState.Win)
            SoundManager.PlayWin();
        else
            SoundManager.PlayDefaet();

        float alphaAdd = 0.1f;

        // The step grows by 0.1 each time (0.1, 0.2, 0.3, 0.4), giving alpha values of 0.1, 0.3,
        // 0.6 and 1.0: a four-step fade of about 0.2 s.
        while(WindowCanvasGroup.alpha < 1)
        {
            WindowCanvasGroup.alpha += alphaAdd;
            yield return new WaitForSecondsRealtime(0.05f);

            alphaAdd += 0.1f;
        }

        StartCoroutine(Counting(false));
    }
}
