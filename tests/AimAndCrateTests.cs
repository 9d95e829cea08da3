/*
 * Each test starts a TestHost, drives the game with text commands such as wait, touch, drag and
 * call, and then asserts on the live objects those commands leave behind. The first test drags the
 * finger until GunManager reports a target on one enemy, then checks the damage and the reuse of
 * damage texts. The second starts and stops the AutoAimingTest through TestManager, both outside
 * and inside a stage. The third points the gun at a dropped crate and counts the coin and gem
 * events it causes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AimAndCrateTests
{
    [Fact]
    public void DraggingTheCrosshairOntoAnEnemyMakesTheMainGunFireAtIt()
    {
        using (var game = new TestHost())
        {
            game.Run(TestHost.StartStageOne);
            game.Run("wait 6");
            var guns = GunManager.Instance;
            // The live enemy farthest from world x zero is chosen, so the crosshair starts off it,
            // as the next assert checks.
            var enemy = UnityEngine.Object.FindObjectsOfType<Enemy>().Where(e => e.IsAlive()).OrderByDescending(e => Math.Abs(e.EnemyCenter.x)).First();
            // Being on the enemy needs both InTarget and a target point within 3 world units of
            // the enemy's center.
            bool OnEnemy() => guns.InTarget && Vector3.Distance(guns.Target.position, enemy.EnemyCenter) < 3;
            Assert.False(OnEnemy());

            // The finger moves toward the enemy's side of the screen until the crosshair is on it.
            float side = Math.Sign(guns.GunCamera.WorldToScreenPoint(enemy.EnemyCenter).x - Screen.width / 2f);
            game.Run("touch 540 960");
            // The finger moves in 10-pixel steps and stops once the crosshair is on the enemy or
            // after 54 steps, which puts x at 0 or 1080.
            for (float x = 540; !OnEnemy() && Math.Abs(x - 540) < 540; x += side * 10)
                game.Run($"drag {x} 960");

            Assert.True(OnEnemy());
            Assert.True(guns.MainGun.IsShooting);
            double health = enemy.CurrentHealth;
            int hits = 0;
            // hits counts every damage event over the next five seconds of waiting, not just the
            // first second.
            enemy.OnDamaged += damage => hits++;
            game.Run("wait 1");
            // Either result shows that the main gun's shots reached this enemy within one second.
            Assert.True(!enemy.IsAlive() || enemy.CurrentHealth < health);
            // Each hit shows its damage for half a second; a text that has run its time is used again.
            game.Run("wait 4");
            var texts = UnityEngine.Object.FindObjectOfType<GUIEnemyIndicatorManager>().GetComponentsInChildren<GUIDamageText>(true);
            // With hits spread over five seconds and each text lasting half a second, there are
            // fewer text objects than hits only if expired texts are reused.
            Assert.True(texts.Length < hits);
        }
    }

    [Fact]
    public void AutoAimTestTurnsTheGunUntilStoppedAndEndsAtOnceOutsideAStage()
    {
        using (var game = new TestHost())
        {
            var tests = UnityEngine.Object.FindObjectOfType<TestManager>();
            game.Run("call TestManager.StartTest AutoAimingTest");
            // Outside a stage the start is refused, so no test case becomes active.
            Assert.Null(tests.ActiveTestCase);

            game.Run(TestHost.StartStageOne);
            game.Run("wait 6", "call TestManager.StartTest AutoAimingTest", "wait 1");
            var gun = GunManager.Instance.MoveAbleGun.transform;
            Assert.NotNull(tests.ActiveTestCase);
            // The gun has turned away from the identity rotation, which shows the auto-aim routine
            // is running.
            Assert.NotEqual(Quaternion.identity, gun.rotation);

            game.Run("call TestManager.StopActiveTest");
            var stopped = gun.rotation;
            game.Run("wait 1");
            Assert.Null(tests.ActiveTestCase);
            // Once stopped, the gun keeps the rotation it had at the stop, one second later.
            Assert.Equal(stopped, gun.rotation);

            // A test started in the frame of a stop stays active when the stopped one's routine ends.
            game.Run("call TestManager.StartTest AutoAimingTest");
            tests.StopActiveTest();
            // These direct calls run in the same frame, so the new case must survive the end of
            // the stopped case's routine.
            tests.StartTest(tests.GetComponent<Tests.TestTemplate>());
            game.Run("wait 1");
            Assert.IsType<Tests.TestTemplate>(tests.ActiveTestCase);
        }
    }

    [Fact]
    public void ACrateHitByABulletPaysItsRewardOnceAndGoesBackToThePool()
    {
        using (var game = new TestHost())
        {
            game.Run(TestHost.StartStageOne);
            game.Run("wait 1");
            int coinPays = 0, gemPays = 0;
            Number runCoins = 0;
            int gems = Player.Gems.Gems;
            GamePlayManager.OnGameCoinChanged += (current, last) => { coinPays++; runCoins = current; };
            Player.OnGemChanged += (prev, now) => gemPays++;

            // The gun looks up at the sky except while aimed at the crate, so no enemy adds coins.
            game.Run("call GunManager.ChangeRotation -30,0,0", "call CrateManager.DropChest", "wait 10");
            var crate = UnityEngine.Object.FindObjectOfType<Crate>();
            // The Euler angles of a look rotation from the gun camera to the crate are passed to
            // ChangeRotation, with the roll set to zero.
            var aim = Quaternion.LookRotation(crate.transform.position - GunManager.Instance.GunCamera.transform.position).eulerAngles;
            game.Run($"call GunManager.ChangeRotation {aim.x},{aim.y},0", "wait 0.5");
            // The crate went inactive within half a second, which shows a bullet hit it.
            Assert.False(crate.gameObject.activeSelf);

            game.Run("call GunManager.ChangeRotation -30,0,0", "wait 1.5");
            // Exactly one of the two rewards is paid, whichever kind the crate held.
            Assert.Equal(1, coinPays + gemPays);
            if (coinPays == 1)
                Assert.Equal((double)(GameManager.Instance.CurrentStage.StageGold / 40), (double)runCoins);
            else
                Assert.Equal(gems + 1, Player.Gems.Gems);

            game.Run("call CrateManager.DropChest");
            // A second drop brings back the same pooled crate, and no other crate exists.
            Assert.Same(crate, UnityEngine.Object.FindObjectsOfType<Crate>().Single());
        }
    }
}
