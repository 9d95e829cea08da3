using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineLoopTests
{
    class Recorder : MonoBehaviour
    {
        public static List<string> Calls = new List<string>();
        void Awake() { Calls.Add("Awake"); }
        void Start() { Calls.Add("Start"); StartCoroutine(Later()); }
        void Update() { if (!Calls.Contains("Update")) Calls.Add("Update"); }
        IEnumerator Later()
        {
            yield return new WaitForSeconds(1);
            Calls.Add("After 1s at " + Time.time.ToString("0.0"));
        }
    }

    [Fact]
    public void AwakeStartAndACoroutineWaitRunInOrder()
    {
        PlayerLoop.Reset();
        Recorder.Calls.Clear();
        new GameObject("recorder").AddComponent<Recorder>();
        PlayerLoop.Run(1.5f);
        Assert.Equal(new[] { "Awake", "Start", "Update", "After 1s at 1.0" }, Recorder.Calls);
    }
}
