/*
 * Top-bar HUD that the GUI manager's event handlers update. It shows base health as a slider and a
 * text, the shield as a segmented gauge, and coin and gem counters. It also holds a quit button
 * that asks for confirmation before switching the game to the quit state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIHeader : MonoBehaviour
{
    public UICurrencyCounter CoinCounter;
    public UICurrencyCounter GemCounter;


    public Slider HealthBar;
    public Slider SheildSlider;
    public GameObject SheildBar;
    public Text HealthNumber;
    public GameObject GageGrid;
    public GameObject GageObject;
    public GameObject QuitObject;

    int mMaxSheild;

    public void UpdateHealthBar(Number CurrentHealth)
    {
        var totalHealth = GameManager.Instance.HQHealth;
        HealthBar.value = (float)(CurrentHealth / totalHealth);
        HealthNumber.text = CurrentHealth + "/" + totalHealth;
    }

    public void UpdateSheild(int currentSheild)
    {
        // The first non-zero call fixes the shield maximum and builds the gauge. It adds
        // currentSheild-1 gauge objects and sets the spacing so the segments spread across the
        // slider width. For example, width 300, shield 3 and cell 80 give a spacing of 300/3-80 =
        // 20.
        if (mMaxSheild == 0)
        {
            for (int i = 0; i < currentSheild-1; i++)
            {
                Instantiate(GageObject, GageGrid.transform);
            }
            var grid = GageGrid.GetComponent<GridLayoutGroup>();
            grid.spacing = new Vector2(SheildSlider.gameObject.GetComponent<RectTransform>().sizeDelta.x / currentSheild - grid.cellSize.x, 0);
            mMaxSheild = currentSheild;
        }
        // The float cast avoids integer division, so 2 of 4 gives 0.5.
        SheildSlider.value = (float)currentSheild / mMaxSheild;
        SheildBar.SetActive(currentSheild > 0);

    }

    public void UpdateCoins(Number currentCoin)
    {
        CoinCounter.Change(currentCoin, true);
    }

    public void Showquit(bool show)
    {

        QuitObject.SetActive(show);
    }


    public void Quit_OnClick()
    {
        DialogBox.Show(DialogType.Question, "Do yu want to exit؟", "مي خواي از بازي خارج شي", () =>
        {
            GamePlayManager.Instance.ChangeGameState(GameState.Quit);
        });
    }

    public void UpdateGems(int currentGem)
    {
        GemCounter.Change(currentGem, true);
    }

    void Start()
    {
        GemCounter.Change(Player.Gems.Gems, false);
    }
}
