using System.Collections.Generic;

/// <summary>
/// A component whose state DataStore saves and loads under its GameObject's name.
/// </summary>
public interface IDataClient
{
    void LoadDefaults();
    void LoadData(System.Version serializationVersion, Dictionary<string, object> data);
    void SaveData(ref Dictionary<string, object> data);
    void Startup();
}
