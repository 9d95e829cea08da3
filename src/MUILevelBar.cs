/*
 * Shows the player's level and fills the XP slider, redrawing on each XP bar change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MUILevelBar : MonoBehaviour
{
    public Text LevelText;
    public Slider XPBar;

    // Use this for initialization
    void Start()
    {
        LevelUpManager.OnXpBarChanged += Refresh;
        Refresh();
    }

    void Refresh() {
        LevelText.text = LevelUpManager.Level.ToString();
        // The float cast avoids integer division: 3 of 10 stars gives 0.3, not 0.
        XPBar.value = LevelUpManager.RemainingStars / (float)LevelUpManager.NextLevelStars;
    }

    void OnDestroy() {
        LevelUpManager.OnXpBarChanged -= Refresh;
    }
}
