/*
 * A widget that raises the gold boost by 10 percent per level each time the Game scene starts, so
 * level 3 gives 30. It listens for scene changes only while enabled, and shows the percentages for
 * the current and next level as its stats.
 */
using UnityEngine;

public class CoinMultiplier : Widget {

    private float MultiplierPrecent(int level) {
        return 10 * level;
    }

    void OnEnable() {
        GameManager.OnScensChanged += OnGamePlayStarted;

    }

    void OnDisable() {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }

    private void OnGamePlayStarted(Scenes scene) {
        if (scene == Scenes.Game) {
            GamePlayManager.Instance.ChangeGoldBoost(MultiplierPrecent(Level));
        }
    }

    protected override void OnDataChage() {
        
    }

    protected override string CurrentStat() {
        return MultiplierPrecent(Level).ToString()+"%";
    }
    protected override string NextStat() {
        return MultiplierPrecent(Level + 1).ToString() + "%";
    }
}
