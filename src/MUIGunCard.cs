/*
 * Shows one gun tile in the gun panel. SetData binds a gun and sets its icon, and RefreshData
 * redraws the level, lock state, upgrade cost and notification badge. The panel calls RefreshData
 * again on coin changes and upgrades.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUIGunCard : MonoBehaviour
{
    public Text LevelText;
    public GameObject UnlockObject;
    public GameObject UpgradObject;
    public Text CostText;
    public Image Icon;
    public GameObject DisableOverlay;
    public GameObject AvailableLayout;
    public UINotification Notification;

    Gun mGun;
    Animator mAnimator;

    public void Button_OnClick() {
        // The upgrade animation plays only when the gun reports a successful upgrade.
        if (mGun.Upgrade(transform.position))
        {
            mAnimator.SetTrigger("Upgrade");
        }
    }

    public void Info_OnClick() {
        MUIGunPanel.Instance.OpenGunInfo(mGun);
    }

    public void SetData(Gun gun) {
        mGun = gun;
        Icon.sprite = gun.BasicData.Icon;
        RefreshData();
    }

    public void RefreshData() {
        // Locked guns show no level text.
        LevelText.text = mGun.Locked ? string.Empty : (Setting.Instance.CurrentLanguage == Language.En ? "LVL " : "سطح ") + mGun.BasicData.Level;
        UnlockObject.SetActive(mGun.Locked);
        UpgradObject.SetActive(!mGun.Locked);
        if (mGun.CheckForUpgarde())
        {
            Notification.DontShow();
            // The same check drives both badges: a locked gun that passes it is ready to unlock,
            // and an unlocked one is ready to upgrade.
            if (mGun.Locked)
                Notification.Show(NotificationType.ReadyToUnlock);
            else
                Notification.Show(NotificationType.Upgrade);
        }
        else
        {
            Notification.DontShow();
        }

        DisableOverlay.SetActive(mGun.Locked);
        CostText.text = mGun.BasicData.CostForUpgrade().Coins.ToString();

        AvailableLayout.SetActive(mGun.CheckForUpgarde());
    }

    private void Start() {
        mAnimator = GetComponent<Animator>();
    }
}
