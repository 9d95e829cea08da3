/*
 * Runs a test that turns on automatic aiming while the Game scene is active. Start enables aiming
 * and polls each fixed update until Stop sets mStopped or the scene is left, then calls the finish
 * callback and disables aiming. Stop also disables aiming directly. If Game is not active at
 * start, the test finishes at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tests
{
    public class AutoAimingTest : MonoBehaviour, ITestCase
    {
        bool mStopped;
        string ITestCase.GetFixture()
        {
            return null;
        }

        IEnumerator ITestCase.Start(TestFinishedCallback TestFinished)
        {
            if (ScenesExtensions.IsActive(Scenes.Game))
            {
                mStopped = false;
                GunManager.ChangeAimingMode(true);
                while (!mStopped)
                {
                    mStopped = !ScenesExtensions.IsActive(Scenes.Game);
                    yield return new WaitForFixedUpdate();
                }
            }

            TestFinished();
            GunManager.ChangeAimingMode(false);

        }

        void ITestCase.Stop()
        {
            mStopped = true;
            GunManager.ChangeAimingMode(false);
        }
    }
}
