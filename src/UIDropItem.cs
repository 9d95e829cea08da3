/*
 * Animates a dropped reward icon flying to its counter and credits the reward on arrival. Drop
 * stores the int or Number worth, shows the item at the drop point and starts Collect. Collect
 * fades in, pauses half a second outside Game, travels on a curved path for TravelTime, fades out,
 * calls Add to credit a coin, gem or star, and deactivates the item. The target and icon depend on
 * the reward type and the active scene. Coins use the Number worth, while gems and stars use the
 * int worth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDropItem : MonoBehaviour
{
    public Image IconImage;
    public CanvasGroup OpacityGroup;
    Number mNumberWorth;
    int mIntWorth;
    RewardType mType;

    public void Drop(Vector3 dropPosition, int worth, RewardType type)
    {
        mIntWorth = worth;
        SetData(dropPosition, type);
    }

    public void Drop(Vector3 dropPosition, Number worth, RewardType type)
    {
        mNumberWorth = worth;
        SetData(dropPosition, type);
    }

    private void SetData(Vector3 dropPosition, RewardType type)
    {
        OpacityGroup.alpha = 0;
        transform.position = dropPosition;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        // StartCoroutine runs Collect only up to its first yield in the fade loop. mType is read
        // later in the flight, so setting it after this call still takes effect.
        StartCoroutine(Collect());
        mType = type;
        IconImage.sprite = Icon();
    }



    IEnumerator Collect()
    {
        SoundManager.PlayDropCoin();
        while (OpacityGroup.alpha < 1f)
        {
            OpacityGroup.alpha += 0.2f;
            yield return new WaitForSecondsRealtime(0.03f);
        }

        if (!ScenesExtensions.IsActive(Scenes.Game))
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }

        var startPos = transform.position;
        var finalPosition = FinalTransform().transform.position;
        // This velocity makes the straight-line part reach the target exactly at TravelTime.
        var speedVector = (finalPosition - startPos) / UIItemDropedManager.Instance.TravelTime;
        var orthoVector = new Vector3(speedVector.x * UIItemDropedManager.Instance.DistanceDeviationFactor, 0, 0);

        float ElpesedTime = 0;
        do
        {
            ElpesedTime += Time.deltaTime;
            // The sideways term is x·t·(T−t), which is zero at start and end and largest at t =
            // T/2. For example, with T = 1, a factor of 0.5 and speed.x = 200, the offset at t =
            // 0.5 is 100 × 0.25 = 25 units. Because time steps are discrete, the last frame can
            // land slightly past the target.
            transform.position = startPos + (speedVector * ElpesedTime) + (orthoVector * ElpesedTime * (UIItemDropedManager.Instance.TravelTime - ElpesedTime));
            yield return new WaitForEndOfFrame();
        }
        while (ElpesedTime < UIItemDropedManager.Instance.TravelTime);

        SoundManager.PlayCoinCollect();

        while (OpacityGroup.alpha > 0f)
        {
            OpacityGroup.alpha -= 0.2f;
            yield return new WaitForSecondsRealtime(0.03f);
        }
        yield return new WaitForSecondsRealtime(0.2f);
        Add();
        gameObject.SetActive(false);
    }

    private void Add()
    {
        switch (mType)
        {
            case RewardType.Coin:
                // During play, coins go to the game-play total. In other scenes they are added to
                // the player's credit directly.
                if (ScenesExtensions.IsActive(Scenes.Game))
                {
                    GamePlayManager.Instance.AddCoin(mNumberWorth);
                }
                else
                {
                    Player.AddCredit(Currency.CoinSack(mNumberWorth));
                }

                break;
            case RewardType.Gem:
                Player.AddCredit(Currency.GemSack(mIntWorth));
                break;
            case RewardType.Star:
                Player.AddStars(mIntWorth);
                break;
            default:
                break;
        }
    }

    private Transform FinalTransform()
    {
        // In the main menu, each type flies to its own counter. In Game, coins and gems go to the
        // header counters. Stars in Game, and any other case, fall through to UIManager's
        // transform.
        if (ScenesExtensions.IsActive(Scenes.MainMenu))
        {
            switch (mType)
            {
                case RewardType.Coin:
                    return MUIManager.Instance.CoinCounter.transform;
                case RewardType.Gem:
                    return MUIManager.Instance.GemCounter.transform;
                case RewardType.Star:
                    return MUIManager.Instance.LevelBar.transform;
                default:
                    break;
            }
        }

        if (ScenesExtensions.IsActive(Scenes.Game))
        {
            switch (mType)
            {
                case RewardType.Coin:
                    return GUIManager.Instance.Header.CoinCounter.transform;
                case RewardType.Gem:
                    return GUIManager.Instance.Header.GemCounter.transform;
                default:
                    break;
            }
        }

            return UIManager.Instance.transform;
    }

    private Sprite Icon()
    {
        switch (mType)
        {
            case RewardType.Coin:
                return RewardShowingManager.Instance.CoinImage;
            case RewardType.Gem:
                return RewardShowingManager.Instance.GemImage;
            case RewardType.Star:
                return RewardShowingManager.Instance.StarImage;
            default:
                // Unknown types reuse the coin image.
                return RewardShowingManager.Instance.CoinImage;
        }
    }
}
