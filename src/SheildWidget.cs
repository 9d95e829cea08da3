/*
 * Pushes a level-based shield count into gameplay each time the Game scene becomes current, and
 * listens for scene changes only while enabled.
 */
using UnityEngine;

public class SheildWidget : Widget {
    /// <summary>
    /// Level 0 gives no shields, otherwise one more than the level, so level 3 gives 4.
    /// </summary>
    private int SheildNumber(int level) => level == 0 ? 0 : 1 + level;

    private void OnEnable() {
        GameManager.OnScensChanged += OnGamePlayStarted;
    }
    private void OnDisable() {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }

    /// <summary>
    /// Shields are applied each time the Game scene becomes current.
    /// </summary>
    private void OnGamePlayStarted(Scenes scens) {
        if (scens == Scenes.Game)
            GamePlayManager.Instance.ChangeSheildNumber(SheildNumber(Level));
    }

    protected override void OnDataChage() { }

    protected override string CurrentStat() => SheildNumber(Level).ToString();

    protected override string NextStat() => SheildNumber(Level + 1).ToString();
}
