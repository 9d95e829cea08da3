/// <summary>
/// Marker with no members; Log carries it and nothing in the code tests for it.
/// </summary>
public interface IUndestructible
{
}
