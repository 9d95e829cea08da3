/*
 * Shows one perk's icon, level, next upgrade cost, an availability layout and an upgrade badge,
 * refreshing them from the Perk on each ResetData call; its buttons open the info window or buy an
 * upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIPerkButton : MonoBehaviour
{
    public Image IconeImage;
    public Text LevelText;
    public Text CostText;
    public GameObject AvailableLayout;

    public UINotification Notification;
    private Animator mAnimator;
    private Perk Data;

    public void SetData(Perk data)
    {
        Data = data;
        IconeImage.sprite = Data.PerkSprite;
        ResetData();
    }

    public void ResetData()
    {
        // CheckForUpgrade runs twice in this method, and each time coins cover the cost it also
        // notifies PerkManager that an upgrade is available.
        AvailableLayout.SetActive(Data.CheckForUpgrade());
        LevelText.text = (Setting.Instance.CurrentLanguage == Language.En? "LVL ":"سطح ") + Data.Level;
        CostText.text = Data.CostForNextUpgrade().ToString();

        if (Data.CheckForUpgrade())
        {
            Notification.Show(NotificationType.Upgrade);
        }
        else
        {
            Notification.DontShow();
        }


    }

    public void Info_OnClick()
    {
        MUIManager.Instance.OpenUpgradeInfo(Data);
    }

    public void UpgardBuy_Onclick()
    {
        // The "Upgarde" animator trigger fires only when payment succeeds; mAnimator is set in
        // Start.
        if (Data.Upgrade(transform.position))
        {
            mAnimator.SetTrigger("Upgarde");
        }
    }

    void Start ()
    {
        mAnimator = GetComponent<Animator>();
        
    }

}
