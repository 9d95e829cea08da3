/*
 * Generic helpers over System.Enum that list every value of T and parse a name into T.
 */
using System.Linq;

public static class Enums
{

public static T[] ValuesOf<T>() { return System.Enum.GetValues(typeof(T)).Cast<T>().ToArray(); }

public static T Parse<T>(string value) { return (T)System.Enum.Parse(typeof(T), value); }

}
