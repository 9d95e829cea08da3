/*
 * Configures one shop card from either an in-app purchase or an in-game shop item, storing that
 * item's Buy method so the card's button can call it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MUIShopCard : MonoBehaviour {

    public Text CostText;
    public Text TitleText;
    public Image TitleImage;
    public Image IconeImage;
    public Image FooterImage;


    private Action mBuyAction;

    public void Genrate(object content)
    {
        // The check is on the exact runtime type; anything that is not exactly IAP is cast to
        // ShopContent, and that cast throws if the object is neither.
        if (content.GetType() == typeof(IAP))
        {
            SetIAPData((IAP)content);
        }
        else
        {
            SetContentData((ShopContent)content);
        }
    }

    private void SetIAPData(IAP content)
    {
        CostText.text = content.CostString();
        TitleText.text = content.GetRewardAmount().ToString();
        TitleImage.sprite = RewardShowingManager.Instance.GemImage;
        IconeImage.sprite = content.Icone;
        mBuyAction = content.Buy;
        // In-app purchase cards hide the footer image; only ShopContent cards use it.
        FooterImage.gameObject.SetActive(false);
    }

    private void SetContentData(ShopContent content)
    {
        CostText.text = content.GetCost().ToString();
        TitleText.text = content.Title();
        // The title image is shown only for coin content, while its sprite is always set to the
        // coin image.
        TitleImage.gameObject.SetActive(content.type == ShopContentType.Coin);
        TitleImage.sprite = RewardShowingManager.Instance.CoinImage;
        IconeImage.sprite = content.Icone;
        FooterImage.sprite = RewardShowingManager.Instance.GemImage;
        mBuyAction = content.Buy;
    }

    public void Buy_OnClick()
    {
        // Genrate must run first; until then this delegate is null.
        mBuyAction();
    }
}
