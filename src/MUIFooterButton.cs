/*
 * Footer tab button: a click switches the main panel to its panel type and hides its optional
 * notification badge, and ChangeValue drives the Selected animator flag.
 */
using UnityEngine;

public class MUIFooterButton : MonoBehaviour
{
    public Panels panelsType;
    public UINotification Notification;

    bool mActived;

    Animator mAnimator;
    // Use this for initialization
    void Awake()
    {
        mAnimator = GetComponent<Animator>();
        // The badge is optional, so each use checks it for null.
        if (Notification != null)
            Notification.DontShow();
    }

    public void On_Click() {
        MUIManager.Instance.ChangePanel(panelsType);
        if (Notification != null)
            Notification.DontShow();
    }
    public void ChangeValue(bool value) {
        mActived = value;
        mAnimator.SetBool("Selected", mActived);
    }

    public void ShowNotification(NotificationType type) {
        if (Notification != null)
            Notification.Show(type);
    }
}
