using UnityEngine;

/// <summary>
/// Badge on a button. It is shown by activating its GameObject and keeps the kind of news it
/// carries.
/// </summary>
public class UINotification : MonoBehaviour
{
    private NotificationType mType;

    public NotificationType Type
    {
        get { return mType; }
    }

    public void Show(NotificationType type)
    {
        mType = type;
        gameObject.SetActive(true);
    }

    public void DontShow()
    {
        gameObject.SetActive(false);
    }
}
