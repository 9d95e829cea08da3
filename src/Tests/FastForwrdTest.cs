/*
 * Runs a test that sets the time-scale bonus to 4 while the Game scene is active. Start applies
 * the bonus and polls each fixed update until Stop sets mStopped or the scene is left, then calls
 * the finish callback and resets the bonus to 1. Stop also resets the bonus to 1. Outside Game,
 * the test finishes at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tests
{
    public class FastForwrdTest : MonoBehaviour, ITestCase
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
                TimeConroler.ChangeTimeScaleBonus(4.0f);
                while (!mStopped)
                {
                    mStopped = !ScenesExtensions.IsActive(Scenes.Game);
                    yield return new WaitForFixedUpdate();
                }
            }
            TestFinished();
            TimeConroler.ChangeTimeScaleBonus(1.0f);


        }

        void ITestCase.Stop()
        {
            mStopped = true;
            TimeConroler.ChangeTimeScaleBonus(1.0f);
        }
    }
}
