/*
 * Provides the minimal test-case shape. Start yields once per frame until Stop sets mStopped, then
 * reports completion through the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tests
{
    public class TestTemplate : MonoBehaviour, ITestCase
    {
        bool mStopped;
        string ITestCase.GetFixture()
        {
            return null;
        }

        IEnumerator ITestCase.Start(TestFinishedCallback TestFinished)
        {
            while (!mStopped)
                yield return null;

            TestFinished();
        }

        void ITestCase.Stop()
        {
            mStopped = true;
        }
    }
}
