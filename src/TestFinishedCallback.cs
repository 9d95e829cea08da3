/// <summary>
/// Called by a test case when it has finished.
/// </summary>
public delegate void TestFinishedCallback();
