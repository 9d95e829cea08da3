using UnityEngine;

/// <summary>
/// Base of the game's windows. A window is open while its GameObject is active, so pools such as
/// UIDialogBoxManager take an inactive one as free, and OnEnable/OnDisable of a subclass run on
/// open and close.
/// </summary>
public class UIWindow : MonoBehaviour
{
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        SoundManager.PlayOpenWindow();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
        SoundManager.PlayCloseWindow();
    }
}
