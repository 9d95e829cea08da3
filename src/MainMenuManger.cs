/*
 * Runs the main menu scene. Without a GameManager it sends the player to the login scene;
 * otherwise it registers the scene and pays out any pending reward. Claim shows that payout as
 * coin and star drops at the screen centre, then re-enables the play button and saves.
 */
using System.Collections;
using UnityEngine;

public class MainMenuManger : MonoBehaviour
{

	private static MainMenuManger mInstance;
	public static MainMenuManger Instance { get { return mInstance; } }
	public Transform BackTransform;

	void Awake()
	{
		if (GameManager.Instance == null)
		{ 
                Scenes.Login.Load(false, false);
		}
		mInstance = this;
	}

	public void StartGame()
	{
            Scenes.Game.Load(true, true);
	}

	private void Start()
	{
		// Opened without a GameManager, the login scene Awake asked for loads instead.
		if (GameManager.Instance == null)
			return;
		GameManager.Instance.ChangeScene(Scenes.MainMenu);

		GameReward reward = GameManager.Instance.ClaimReward();
		if (reward != null)
		{
			StartCoroutine(Claim(reward));
			reward = null;
		}
	}

	IEnumerator Claim(GameReward reward)
	{
		MUIManager.Instance.EnablePlayButton(false);
		if (reward.Coin > 0 || reward.Stars > 0)
		{
			yield return new WaitForSecondsRealtime(1.7f);
			Vector3 pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			int Drops = 0;
			// Each of five drops gives one seventh of the reward, and a final drop adds the rest
			// so the totals match. For example, Stars 20 gives 2 per drop, 10 over five drops,
			// then 10 at the end.
			int starAmount = reward.Stars / 7;
			int starRewarded = 0;
			Number coinRewarded = 0;
			Number coinAmount = reward.Coin / 7;
			while (Drops < 5)
			{
				Drops++;
				coinRewarded += coinAmount;
				starRewarded += starAmount;
				Player.AddCoin(Currency.CoinSack(coinAmount), pos + new Vector3(Random.Range(-30, 30), Random.Range(-20, 30), 0));
				Player.AddStars(starAmount, pos + new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), 0));
				yield return new WaitForSecondsRealtime(0.2f);
			}
			Player.AddCoin(Currency.CoinSack(reward.Coin - coinRewarded), pos + new Vector3(Random.Range(-30, 20), Random.Range(-20, 30), 0));
			Player.AddStars(reward.Stars - starRewarded, pos + new Vector3(Random.Range(-30, 30), Random.Range(-20, 20), 0));
		}
		// Unlike the realtime waits above, this wait uses scaled time. Saving happens only after
		// all currency has been added.
		yield return new WaitForSeconds(2);
		MUIManager.Instance.EnablePlayButton(true);
		GameManager.Instance.SaveGame();
	}
}
