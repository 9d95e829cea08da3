using System.Collections;

/// <summary>
/// An in-game test TestManager runs as a coroutine.
/// </summary>
public interface ITestCase
{
    string GetFixture();
    IEnumerator Start(TestFinishedCallback TestFinished);
    void Stop();
}
