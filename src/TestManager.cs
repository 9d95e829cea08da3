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
        // Clears the slot right away, so the later finish callback only sets it to null again.
        if (mActiveTestCase != null)
        {
            mActiveTestCase.Stop();
            mActiveTestCase = null;
        }
    }
}
