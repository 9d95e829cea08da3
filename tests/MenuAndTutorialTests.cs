/*
 * Each test drives the main menu, settings, alerts, tabs, music or tutorial with TestHost commands
 * and checks what is on screen and in the managers. Two tests close a host and start a second one
 * on the same DataPath, so the second host's assertions prove what was saved. Comparing MUIManager
 * instances is how a test tells whether the menu was rebuilt.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndTutorialTests
{
    [Fact]
    public void FarsiChosenInSettingsReloadsTheMenuInFarsiAndSurvivesARestart()
    {
        // The first host's data folder is kept so that the second host loads what the first one
        // saved.
        string data;
        using (var game = new TestHost())
        {
            data = game.DataPath;
            var menu = MUIManager.Instance;
            // The language already in use: no reload.
            game.Run("call MUIManager.Setting_Onclick", "click LanguageButton", "call UILanguageSelect.English_OnClick", "wait 1");
            // The same MUIManager instance means the menu scene was not reloaded.
            Assert.Same(menu, MUIManager.Instance);

            game.Run("call MUIManager.Setting_Onclick", "call Setting.ChangeMusic false", "call Setting.ChangeSensitvityPrecent 0.8",
                "call ResolutionManager.SetGraphic low true", "click LanguageButton", "call UILanguageSelect.Farsi_Onclick");
            string screen = game.Run("wait 2", "show");
            // A new MUIManager instance shows that the menu was rebuilt after Farsi was chosen.
            Assert.NotSame(menu, MUIManager.Instance);
            Assert.Contains("LevelText: مرحله 1", screen);
            Assert.Contains("PlayLabel: بازی", screen);
            Assert.False(UIManager.Instance.SettingWindow.gameObject.activeSelf);
        }
        // Each value checked here was set before the language change, so the reload and the
        // restart both kept it.
        using (var game = new TestHost(data))
        {
            Assert.Contains("PlayLabel: بازی", game.Run("show"));
            Assert.Equal(Language.Fa, Setting.Instance.CurrentLanguage);
            Assert.False(Setting.Instance.Music);
            Assert.Equal(0.8f, Setting.Instance.SensitivityPrecent);
            Assert.Equal(GraphicQuality.low, ResolutionManager.CurrenGraphicQuality);
        }
    }

    [Fact]
    public void AnAlertShowsForThreeSecondsAndReturnsToItsPool()
    {
        using (var game = new TestHost())
        {
            // The requested amount is far above a new player's 15 gems, so the payment fails and
            // raises the alert.
            game.Run("call Player.Pay Gem 1000000");
            var alert = Object.FindObjectOfType<UIAlert>();
            Assert.Equal("Not Enough Gem", alert.AlertText.text);
            // Half a second more than the three-second display time.
            game.Run("wait 3.5");
            Assert.False(alert.gameObject.activeSelf);

            game.Run("call Player.Pay Gem 1000000");
            Assert.Same(alert, Object.FindObjectOfType<UIAlert>());
            // Only one UIAlert exists under UIManager, inactive ones included, so the pool made no
            // second alert.
            Assert.Single(UIManager.Instance.GetComponentsInChildren<UIAlert>(true));
        }
    }

    [Fact]
    public void AGunUpgradeBadgesTheGunsTabUntilItsPanelOpens()
    {
        using (var game = new TestHost())
        {
            // Toggles is indexed by the Panels enum.
            var guns = MUIManager.Instance.Toggles[(int)Panels.Guns];
            Player.AddCredit(Currency.CoinSack(100000));
            game.Run("wait 1");
            Assert.True(guns.Notification.gameObject.activeSelf);

            // The footer button is picked by a number one above the zero-based Panels index used
            // for Toggles.
            game.Run($"call MUIFooterButton#{(int)Panels.Guns + 1}.On_Click");
            Assert.False(guns.Notification.gameObject.activeSelf);
            // After the click, only the Guns toggle's Animator has Selected set to true.
            Assert.All(MUIManager.Instance.Toggles, t => Assert.Equal(t == guns, t.GetComponent<Animator>().GetBool("Selected")));
        }
    }

    [Fact]
    public void MenuMusicPlaysInTheMenuAndGameMusicInAStage()
    {
        using (var game = new TestHost())
        {
            var music = Object.FindObjectOfType<MusicManager>();
            var source = music.GetComponent<AudioSource>();
            Assert.Same(music.MenuMusic, source.clip);
            game.Run(TestHost.StartStageOne);
            Assert.Same(music.GameMusic, source.clip);
        }
    }

    [Fact]
    public void TheWelcomeAndShootingPhasesRunThroughTheirClicksAndStayFinishedAfterASaveAndLoad()
    {
        string data;
        // The wallet outlives hosts: this new player starts with no coins, so no MG upgrade steps.
        TestHost.SetCoins(0);
        using (var game = new TestHost())
        {
            data = game.DataPath;
            Assert.Contains("EnText: Welcome to the base, commander!", game.Run("show"));
            game.Run("click SkipOverLay");
            // A click before the step is ready does nothing.
            Assert.Contains("EnText: Press PLAY to start your first stage.", game.Run("click HighLight", "show"));
            Assert.Equal("MainMenu", Host.ActiveScene);

            // The last Welcome step's action starts stage 1, where the Shooting steps show.
            Assert.Contains("EnText: Drag to aim the main gun.", game.Run("wait 1.5", "click HighLight", "wait 2", "show"));
            Assert.Equal(0, Time.timeScale);   // the Shooting steps pause the game
            // Each SkipOverLay click is preceded by a wait of 1.5 seconds so that the Shooting
            // step is ready when it is clicked.
            game.Run("wait 1.5", "click SkipOverLay", "wait 1.5", "click SkipOverLay");
            var phases = TutorialManager.Instance.TutorialPhasesData;
            Assert.True(phases[(int)TutrialPhase.Welcome].Finished && phases[(int)TutrialPhase.Shooting].Finished);
            Assert.False(TutorialManager.Instance.TutorialPrefab.gameObject.activeSelf);
            // quit lets the game save, so the second host can read the finished phases.
            game.Run("quit");
        }
        using (var game = new TestHost(data))
        {
            var phases = TutorialManager.Instance.TutorialPhasesData;
            Assert.True(phases[(int)TutrialPhase.Welcome].Finished && phases[(int)TutrialPhase.Shooting].Finished);
            // UpgradMG stays unfinished because the player had no coins.
            Assert.False(phases[(int)TutrialPhase.UpgradMG].Finished);
            game.Run("call MUIManager.Start_OnClick", "wait 2");
            Assert.Equal(1, Player.Instance.StageNumber);
            // A second start of a stage with the finished phases brings up no tutorial.
            Assert.False(TutorialManager.Instance.TutorialPrefab.gameObject.activeSelf);
        }
    }
}
