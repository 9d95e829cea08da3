/*
 * Widget that repairs the base by an amount equal to its level every 5 seconds during gameplay. It
 * listens for scene changes only while enabled, which starts the healing coroutine on entering the
 * Game scene and stops it on leaving. The coroutine also ends by itself once the Game scene is no
 * longer active.
 */
using System.Collections;
using UnityEngine;

public class HealthRegenration : Widget
{
    private Coroutine mHealingCoroutine;

    private float RegenPrecent(int level)
    {
        return level;
    }

    private void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps a single handler registered no
        // matter how often the widget is toggled.
        GameManager.OnScensChanged += OnGamePlayStarted;
    }

    private void OnDisable()
    {
        GameManager.OnScensChanged -= OnGamePlayStarted;
    }

    private void OnGamePlayStarted(Scenes scene)
    {
        if (scene == Scenes.Game)
            mHealingCoroutine = StartCoroutine(Healing());
        else if (mHealingCoroutine != null)
            StopCoroutine(mHealingCoroutine);
    }

    private IEnumerator Healing()
    {
        while (Scenes.Game.IsActive())
        {
            // The first repair comes 5 seconds after the scene starts, not immediately.
            yield return new WaitForSeconds(5f);
            if (GamePlayManager.Instance.CurrentGameState == GameState.Play || GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks)
            {
                // Repairs only while playing or while perks are shown; other game states skip the
                // tick but keep the loop running.
                GamePlayManager.BaseRepair(RegenPrecent(Level), false);
            }
        }
    }

    protected override void OnDataChage()
    {
        
    }

    protected override string CurrentStat()
    {
        // The amount shown is the raw level with a language-specific suffix: "per 5 Seconds" in
        // English, or the FA text for any other language.
        return Setting.Instance.CurrentLanguage == Language.En ? RegenPrecent(Level) + " per 5 Seconds" :
        RegenPrecent(Level) + " هر پنج ثانیه";
    }

    protected override string NextStat()
    {
        return Setting.Instance.CurrentLanguage == Language.En ? RegenPrecent(Level + 1) + " per 5 Seconds" :
        RegenPrecent(Level + 1) + " هر پنج ثانیه";
    }
}
