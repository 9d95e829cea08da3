/*
 * Keeps the sensitivity, music, sound and language settings, applies audio levels through mixer
 * parameters and stores each change in PlayerPrefs. Start either writes first-run defaults or
 * restores saved values, and a language change reloads the main menu.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Setting : MonoBehaviour {
    private static Setting mInstance;

    public float MinSensitivity;
    public float MaxSensitivity;

    public AudioMixer SFXMixer;
    public AudioMixer MusicMixer;

    /// <summary>
    /// A linear map from the stored fraction: Min 1, Max 5 and 0.35 give 1 + 4 × 0.35 = 2.4.
    /// </summary>
    public float Sensitivity => (MaxSensitivity - MinSensitivity) * mSensitivityPrecent + MinSensitivity;
    public Language CurrentLanguage => mCurrentLanguage;
    public bool Music => mMusic;
    public bool Sound => mSound;
    public float SensitivityPrecent => mSensitivityPrecent;

    private Language mCurrentLanguage;
    private bool mMusic = true;
    private bool mSound = true;
    private float mSensitivityPrecent = .35f;

    public static Setting Instance => mInstance;
    public delegate void LanguageChangeCallBack(Language language);
    public static event LanguageChangeCallBack OnLanguageChanged;

    private void Awake() {
        mInstance = this;
    }

    public void ChangeSensitvityPrecent(float Precent) {
        PlayerPrefs.SetFloat("Sens", Precent);
        PlayerPrefs.Save();
        mSensitivityPrecent = Precent;
    }
    public void ChangeMusic(bool On) {
        mMusic = On;
        // Music on sets the mixer's Volume parameter to -13, and off sets it to -80.
        MusicMixer.SetFloat("Volume", On ? -13f : -80f);

        PlayerPrefs.SetInt("Music", On ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ChangeSound(bool On) {
        mSound = On;
        SFXMixer.SetFloat("Volume", On ? 0f : -80f);

        PlayerPrefs.SetInt("Sound", On ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ChangeLanguage(Language language) {
        if(CurrentLanguage == language)
            return;
        PlayerPrefs.SetInt("Language", (int)language);
        PlayerPrefs.Save();

        // The reload is asynchronous, so the field and the event update before the main menu has
        // finished loading.
        Scenes.MainMenu.Load(true);
        mCurrentLanguage = language;
        OnLanguageChanged?.Invoke(language);
    }

    void Start() {
        // The market decides the default language, which saved settings then override.
        mCurrentLanguage = MarketManager.Instance.CurrentMarket == Markets.CafeBazzar ? Language.Fa : Language.En;
        // GetInt returns 0 for a missing key, so a missing SettingSet flag marks the first run.
        if (PlayerPrefs.GetInt("SettingSet") == 0) {
            ChangeSound(mSound);
            ChangeMusic(mMusic);
            PlayerPrefs.SetInt("Language", (int)CurrentLanguage);
            PlayerPrefs.SetFloat("Sens",mSensitivityPrecent);
            PlayerPrefs.SetInt("SettingSet", 1);
        }
        else {
            ChangeSound(PlayerPrefs.GetInt("Sound") == 0 ? false : true);
            ChangeMusic(PlayerPrefs.GetInt("Music") == 0 ? false : true);
            mCurrentLanguage = (Language)PlayerPrefs.GetInt("Language");
            mSensitivityPrecent = PlayerPrefs.GetFloat("Sens");
        }
    }
}
