/*
 * Button for one perk. RefreshData shows the perk's energy price, icon and charge count, and
 * switches between the cost, count and disabled overlays. Update shows the remaining time while
 * the perk is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIPerkButton : MonoBehaviour
{
    Perk mPerk;
    public GameObject Cost;
    public GameObject Count;
    public GameObject DisableObject;
    public Text Price;
    public Text PerkCount;
    public Text Time;
    public Image PerkIcon;
    Button mButton;

    public void SetData(Perk perk)
    {
        mPerk = perk;
        RefreshData();
    }

    void Update()
    {
        if (mPerk == null)
        {
            return;
        }

        if (mPerk.State == PerkState.Activated)
        {
            Time.text = MathHelper.GetTimeStringWithoutTicks(mPerk.RemainingTime);
        }
    }
    public void OnClick()
    {
        // Clicking an inactive perk buys one charge with energy if none is held, uses a charge if
        // one is then held, and returns to play either way.
        if (!mPerk.IsActive)
        {
            if(mPerk.ChargeCount == 0)
            {
               if (EnergyManager.Instance.UseEnergy(mPerk.GetEnergy()))
                {
                    mPerk.Charge(1, true);
                }

            }

            if(mPerk.ChargeCount > 0)
            {
                mPerk.Use();

            }


            GamePlayManager.Instance.ChangeGameState(GameState.Play);
        }

    }

    public void RefreshData()
    {
        
        Price.text = mPerk.GetEnergy().ToString();
        PerkIcon.sprite = mPerk.PerkSprite;
        PerkCount.text = mPerk.ChargeCount.ToString();
        Count.SetActive(mPerk.ChargeCount > 0 && !mPerk.IsActive);
        Cost.SetActive(mPerk.ChargeCount == 0 && !mPerk.IsActive);
        DisableObject.SetActive(mPerk.IsActive);
    }
}
