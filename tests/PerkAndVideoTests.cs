using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class PerkAndVideoTests
{
    /// <summary>
    /// A stage from stage 4 (perks unlock there), with the perk window opened by a released touch
    /// and its tutorial (which pauses the game) tapped away.
    /// </summary>
    static void OpenPerksAtStage4(TestHost game)
    {
        game.Run("call GameManager.ChangeStage 4", "call MUIManager.Start_OnClick", "wait 6",
            "touch 540 960", "wait 0.5", "release", "wait 2.5", "call Tutorial.On_Click");
        Assert.Equal(GameState.ShowPerks, GamePlayManager.Instance.CurrentGameState);
    }

    static GUIPerkButton Button(string name) =>
        UnityEngine.Object.FindObjectsOfType<GUIPerkButton>().First(b => b.name == name);

    [Fact]
    public void APerkUsedThroughItsButtonBoostsUntilItsStopwatchRunsOut()
    {
        using (var game = new TestHost())
        {
            OpenPerksAtStage4(game);
            var perk = PerkManager.GetPerk(PerksType.PowerBoost);

            Button("PowerBoostButton").OnClick();

            Assert.True(perk.IsActive);
            Assert.Equal(3, EnergyManager.Instance.CurrentEnergy);
            Assert.Equal(1.3f, GamePlayManager.Instance.DamageBoost, 3);
            Assert.Equal(GameState.Play, GamePlayManager.Instance.CurrentGameState);

            // FreezeEnemy stops a runner for 5 s; a locked FreezeGun's hit (no damage, 3 s at half
            // speed) neither shortens nor weakens it.
            var freeze = PerkManager.GetPerk(PerksType.FreezeEnemy);
            var runner = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.IsAlive() && e.AttackType == EnemyAttackType.Demolotion);
            Button("FreezeEnemyButton").OnClick();
            var freezeGun = GunManager.Instance.GetGunWithType(GunType.FreezeGun);
            freezeGun.GunProperty.SetData(freezeGun);
            runner.GetAttack(freezeGun.GunProperty);
            var stopped = runner.transform.position;
            game.Run("wait 4");
            Assert.Equal(stopped, runner.transform.position);

            // The stopwatches count the device clock: PowerBoost at level 1 lasts 3 s, FreezeEnemy
            // 5 s; both end in one update, and each watch gets it.
            Thread.Sleep(5100);
            game.Run("wait 0.1");

            Assert.False(perk.IsActive);
            Assert.False(freeze.IsActive);
            Assert.Equal(1f, GamePlayManager.Instance.DamageBoost);
        }
    }

    [Fact]
    public void ARefillWithTooFewGemsChangesNothingAndWithEnoughFillsTheEnergy()
    {
        using (var game = new TestHost())
        {
            OpenPerksAtStage4(game);
            Button("AtomeBombButton").OnClick();   // 3 of 5 energy: a refill costs 2 gems a point, 6
            TestHost.SetGems(5);

            string shown = game.Run("call GUIPauseWindow.Refill_OnClick", "show");

            Assert.Contains("AlertText: Not Enough Gem", shown);
            Assert.Equal(2, EnergyManager.Instance.CurrentEnergy);
            Assert.Equal(5, Player.Gems.Gems);

            TestHost.SetGems(10);
            game.Run("call GUIPauseWindow.Refill_OnClick");

            Assert.Equal(5, EnergyManager.Instance.CurrentEnergy);
            Assert.Equal(4, Player.Gems.Gems);
        }
    }

    [Fact]
    public void ALostStageRevivesOnceThroughTheLastChanceVideo()
    {
        using (var game = new TestHost())
        {
            game.Run("call GameManager.ChangeStage 7", "call MUIManager.Start_OnClick", "wait 6");
            var play = GamePlayManager.Instance;
            // A gunner off the centre line that stops turns to face the base.
            game.Run("wait 1");
            var gunner = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.IsAlive() && e.AttackType == EnemyAttackType.Gunner && Math.Abs(e.transform.position.x) > 5);
            gunner.ChangeEnemyState(EnemyState.Stop);
            game.Run("wait 2");
            Assert.InRange(Vector3.Angle(gunner.transform.forward, play.ForGroundPos.position - gunner.transform.position), 0, 1);
            for (int i = 0; i < 60 && play.CurrentGameState != GameState.Loss; i++)
                game.Run("wait 1");
            Assert.Equal(GameState.Loss, play.CurrentGameState);
            Assert.Contains("Countdown:", game.Run("show"));

            game.Run("call GUILastChance.ShowVideo_OnClick", "wait 0.5");

            Assert.Equal(GameState.Play, play.CurrentGameState);
            Assert.True(play.LastChanceUsed);
            Assert.Equal(100d, (double)play.BaseCurrentHealth);

            // A second loss ends the stage with no second offer.
            for (int i = 0; i < 60 && play.CurrentGameState != GameState.Loss; i++)
                game.Run("wait 1");
            string shown = game.Run("wait 1", "show");
            Assert.Contains("Result: GAME OVER", shown);
            Assert.DoesNotContain("Countdown:", shown);
        }
    }

    [Fact]
    public void ARevivalThatClearsTheFieldLeavesTheStageWon()
    {
        using (var game = new TestHost(debug: true))
        {
            game.Run(TestHost.StartStageOne);
            game.Run("wait 24");   // every runner is out and the release has ended; the main gun never fired
            for (int i = 0; i < 10; i++)
                game.Run("call DebugPanel.Attack_OnClick");
            Assert.Equal(GameState.Loss, GamePlayManager.Instance.CurrentGameState);

            string shown = game.Run("call GUILastChance.ShowVideo_OnClick", "wait 3", "show");

            Assert.Equal(GameState.Win, GamePlayManager.Instance.CurrentGameState);
            Assert.Contains("Result: YOU WIN", shown);
            Assert.Contains("LevelText: STAGE 2", game.Run("call GUIEndGameMenu.Continue_OnClick", "wait 5", "show"));
        }
    }

    [Fact]
    public void TheDaysVideoCountSurvivesARestartAfterAClaimOnALaterDay()
    {
        string data;
        int gems;
        using (var game = new TestHost())
        {
            data = game.DataPath;
            gems = Player.Gems.Gems;
            // As loaded from a save whose last claim was yesterday; no cooldown between videos.
            ((IDataClient)ShopData.Instance).LoadData(null, new Dictionary<string, object>
            {
                { "AddShown", 0 }, { "LastEpochTime", DateTime.Now.AddDays(-1).ToEpochTime() },
            });
            ShopData.Instance.TimeForNextAdd = 0;
            for (int i = 0; i < 5; i++)
                game.Run("call MUIShopVideo.OnClick");
            game.Run("wait 2", "quit");
            Assert.Equal(gems + 25, Player.Gems.Gems);
        }
        using (var game = new TestHost(data))
        {
            // The day's five videos are used: a sixth is refused.
            Assert.Equal(ShopAdState.Unavailable, ShopData.Instance.CheckAdReward());
            Assert.Contains("You have watched enough ads video today", game.Run("call MUIShopVideo.OnClick", "wait 2", "show"));
            Assert.Equal(gems + 25, Player.Gems.Gems);
        }
    }
}
