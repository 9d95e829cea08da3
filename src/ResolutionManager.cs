/*
 * Applies a graphics tier by scaling the screen resolution and the Unity quality level, and
 * persists the choice in PlayerPrefs. At start it caps the resolution height and restores the
 * saved tier. Unless the user picked a tier manually, it keeps Update running to watch the frame
 * rate. A sustained low frame rate writes a lower tier for the next launch and turns the watcher
 * off without changing the current settings.
 */
using UnityEngine;
using static GamePlayManager;

public class ResolutionManager : MonoBehaviour {
    public float MaxHeightSize;
    public float TimeToChangeQualityAuto;
    private static bool mManualSet = false;
    private static Vector2 mMaxResolution;
    private float mDeltaTime;
    private int mLowFpsTime;
    private float mLastCheckTime;

    private static GraphicQuality mGraphicQuality;
    public static GraphicQuality CurrenGraphicQuality => mGraphicQuality;

    // Start is called before the first frame update
    void Start() {
        GraphicInitialize();
    }

    // Update is called once per frame
    void Update() {
        float time = Time.unscaledTime;

        // Smooths frame time with a 0.1 moving average so that a single slow frame does not count
        // as low fps.
        mDeltaTime += (Time.deltaTime - mDeltaTime) * 0.1f;
        float fps = 1.0f / mDeltaTime;

        // Checks once per unscaled second; the counter tracks consecutive seconds below 15 fps and
        // resets on any good second.
        if (time - mLastCheckTime >= 1f) {
            mLastCheckTime = time;
            if (fps < 15f) {
                mLowFpsTime++;
                if (mLowFpsTime > TimeToChangeQualityAuto) {
                    SetGraphicForNextTime(mGraphicQuality);
                    enabled = false;
                }
            }
            else {
                mLowFpsTime = 0;
            }
        }
    }

    /// <summary>
    /// A 2400x1080 screen with MaxHeightSize 720 gives a ratio of 2.22 and a cap of 1600x720;
    /// shorter screens use their own size.
    /// </summary>
    private void SetMaxResolution() {
        if (Screen.height >= MaxHeightSize) {
            float ratio = (float)Screen.width / Screen.height;
            mMaxResolution = new Vector2(MaxHeightSize * ratio, MaxHeightSize);
            return;
        }
        mMaxResolution = new Vector2(Screen.width, Screen.height);
        
    }

    private static void SetResolotion(float Level) {
        // Level 8 is the full cap and level 7 gives seven eighths, so 1600x720 at level 7 becomes
        // 1400x630.
        float ratio = Level / 8;
        float width = mMaxResolution.x * ratio;
        float height = mMaxResolution.y * ratio;
        Screen.SetResolution((int)width, (int)height, true);
    }

    public static void SetGraphic(GraphicQuality quality, bool Manual = false) {
        mGraphicQuality = quality;
        switch (quality) {
            case GraphicQuality.High:
                SetResolotion(8);
                QualitySettings.SetQualityLevel(2);
                break;
            case GraphicQuality.Medium:
                SetResolotion(7);
                QualitySettings.SetQualityLevel(1);
                break;
            case GraphicQuality.low:
                SetResolotion(6);
                QualitySettings.SetQualityLevel(0);
                break;
            default:
                break;
        }
        PlayerPrefs.SetInt("Quality", (int)quality);

        // A non-manual call keeps any earlier manual flag.
        if (Manual) {
            mManualSet = Manual;
            PlayerPrefs.SetInt("ManualGraphic", Manual ? 1 : 0);
        }

        PlayerPrefs.Save();
    }

    private void SetGraphicForNextTime(GraphicQuality quality) {
        switch (quality) {
            case GraphicQuality.High:
                PlayerPrefs.SetInt("Quality", (int)GraphicQuality.Medium);
                break;
            default:
                PlayerPrefs.SetInt("Quality", (int)GraphicQuality.low);
                break;
        }
        PlayerPrefs.Save();
    }

    private void GraphicInitialize() {
        SetMaxResolution();
        mGraphicQuality = (GraphicQuality)PlayerPrefs.GetInt("Quality");
        mManualSet = PlayerPrefs.GetInt("ManualGraphic") == 1;
        enabled = !mManualSet;
        SetGraphic(mGraphicQuality);
    }
}
