using System.Collections.Generic;

/// <summary>
/// Implemented by a data client that can check its saved data before DataStore loads it.
/// </summary>
public interface IDataValidator
{
    bool Validate(System.Version serializationVersion, Dictionary<string, object> data);
}
