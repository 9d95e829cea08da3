using UnityEngine;

public class TestScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Always starts at the login scene, so the rest of the flow runs as normal.
        Scenes.Login.Load();
    }
}
