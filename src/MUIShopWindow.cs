/*
 * Creates one shop card per in-app purchase under the gems parent and one per shop item, placing
 * coin items under the coins parent and all others under the boxes parent.
 */
using UnityEngine;

public class MUIShopWindow : MonoBehaviour {
    public Transform GemsParent;
    public Transform CoinsParent;
    public Transform BoxesParent;
    public MUIShopCard CardPrefab;


    void Start ()
    {
        foreach (var iap in ShopData.Instance.InAppPurcheses)
        {
            Instantiate(CardPrefab, GemsParent).Genrate(iap);
        }

        foreach (var contnet in ShopData.Instance.ShopContents)
        {
            Instantiate(CardPrefab, contnet.type == ShopContentType.Coin ? CoinsParent : BoxesParent).Genrate(contnet);
        }
        

	}

}
