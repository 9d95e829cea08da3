/*
 * Drives the startup screen: it shows the version and the logo for the current language, then
 * loads the main menu scene. Load progress fills the slider up to 90 percent, and it reaches 100
 * percent only after GameManager reports that the game has started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class LoginManager : MonoBehaviour
{
    public Slider LoadingSlider;
    public Image LogoImage;

    public Sprite EnLogo;
    public Sprite FaLogo;

    public Text VersionText;

    private bool mGameLoaded;
    // Use this for initialization
    void Start()
    {
        VersionText.text = "Ver " + Application.version;
        LogoImage.sprite = Setting.Instance.CurrentLanguage == Language.En ? EnLogo : FaLogo;
        StartCoroutine(Loading());
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    void OnGameStarted()
    {
        this.mGameLoaded = true;
    }

    IEnumerator Loading()
    {
    

        var async = Scenes.MainMenu.Load( true, false );

        while (!async.isDone)
        {
            LoadingSlider.value = async.progress * 0.9f;

            yield return new WaitForFixedUpdate();

        }

        // OnGameStarted sets this flag, so the slider stays below full until then.
        while (!mGameLoaded)
        {
            yield return new WaitForEndOfFrame();
        }

        LoadingSlider.value = 1;
    }
}
