/*
 * Both tests run a stage and read what the game sent to the analytics libraries and what the debug
 * panel shows. The event lists are static and outlive a host, so a test that checks them clears
 * them first. The debug panel exists only when the host is built with debug true; otherwise it
 * removes itself, as the last test checks.
 */
using com.adjust.sdk;
using GameAnalyticsSDK;
using Xunit;

public class AnalyticsAndDebugTests
{
    [Fact]
    public void AWonStageReportsItsProgressionThroughTheAnalyticsStandIns()
    {
        using (var game = new TestHost())
        {
            // Clearing both lists first means only events from this run are found.
            GameAnalytics.Events.Clear();
            Adjust.Events.Clear();
            game.Run(TestHost.StartStageOne);
            // A single touch held for 30 seconds is enough to win stage 1.
            game.Run("wait 5", "touch 540 960", "wait 30");
            Assert.Equal(GameState.Win, GamePlayManager.Instance.CurrentGameState);
            // Continuing from the end menu back to the main menu is what records MainMenu_Start.
            game.Run("call GUIEndGameMenu.Continue_OnClick", "wait 3");

            Assert.Contains("progression Start Stage 1", GameAnalytics.Events);
            Assert.Contains("design Battle_Start", GameAnalytics.Events);
            Assert.Contains("progression Complete Stage 1", GameAnalytics.Events);
            Assert.Contains("design Battle_Won", GameAnalytics.Events);
            Assert.Contains("Battle_Start", Adjust.Events);
            Assert.Contains("Battle_Won", Adjust.Events);
            Assert.Contains("MainMenu_Start", Adjust.Events);
        }
    }

    [Fact]
    public void TheDebugAttackTakesATenthOfHQHealthAndStarsAreNotGrantedInAStage()
    {
        using (var game = new TestHost(debug: true))
        {
            game.Run(TestHost.StartStageOne);
            game.Run("wait 5", "call DebugPanel.OpenWindow_OnClick");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<DebugPanel>());   // kept into the Game scene
            // The helpers' stats sum every gun's DPS before the main gun has fired.
            Assert.Contains("DpsText: DPS: ", game.Run("call DebugPanel.ShowHelper_OnClick", "wait 0.5", "show"));

            double before = GamePlayManager.Instance.BaseCurrentHealth;
            string output = game.Run("call DebugPanel.Attack_OnClick", "show");
            Assert.Contains("AlertText: You Attack Your Base :D", output);
            // The attack takes HQHealth / 10, so an HQHealth of 1000 would drop the base by 100.
            // The comparison is to 3 decimal places.
            Assert.Equal(before - GameManager.Instance.HQHealth / 10, (double)GamePlayManager.Instance.BaseCurrentHealth, 3);
            // The base loses health but stays above zero, so the game is still in the Play state.
            Assert.Equal(GameState.Play, GamePlayManager.Instance.CurrentGameState);

            int stars = Player.Stars;
            game.Run("call DebugPanel.AddStar_OnClick", "wait 1");
            // During a stage, AddStar leaves the star count unchanged.
            Assert.Equal(stars, Player.Stars);

            // The card dropdown's last entry, Cancel, adds no card.
            var cards = UnityEngine.Object.FindObjectOfType<DebugPanel>().WidgetDropDone;
            cards.value = cards.options.Count - 1;
            // Choosing Cancel and running ValueChange prints nothing with "error" in it.
            Assert.DoesNotContain("error", game.Run("call DebugPanel.ValueChange"));
        }
    }

    [Fact]
    public void WithoutDebugThePanelHidesItself()
    {
        using (var game = new TestHost())
        {
            // Without debug the show command finds no live panel.
            Assert.Contains("no live DebugPanel", game.Run("show DebugPanel"));
        }
    }
}
