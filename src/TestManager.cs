using UnityEngine;

public class TestManager : MonoBehaviour
{
    ITestCase mActiveTestCase;
    public ITestCase ActiveTestCase
    {
        get
        {
            return mActiveTestCase;
        }
    }
    public void StartTest(ITestCase testCase)
    {
        mActiveTestCase = testCase;
        // The test calls ActiveTestFinished itself when it ends, which clears the active slot.
        StartCoroutine(mActiveTestCase.Start(ActiveTestFinished));
    }
    private void ActiveTestFinished()
    {
        mActiveTestCase = null;
    }
    public void StopActiveTest()
    {
        // Ends the test's routine with the slot, so its finish callback cannot clear a test started
        // after it.
        if (mActiveTestCase != null)
        {
            mActiveTestCase.Stop();
            StopAllCoroutines();
            mActiveTestCase = null;
        }
    }
}
