using UnityEngine;

/// <summary>
/// Badge on a button, shown by activating its GameObject.
/// </summary>
public class UINotification : MonoBehaviour
{
    public void Show(NotificationType type)
    {
        gameObject.SetActive(true);
    }

    public void DontShow()
    {
        gameObject.SetActive(false);
    }
}
