/*
 * Wraps Newtonsoft.Json serialization and turns a JSON object string into nested plain
 * dictionaries and lists. ToDictionary parses the text into a JObject, and ProcessJsonObject,
 * ProcessJsonValue and ProcessJsonArray then recurse through it, turning booleans, floats,
 * integers and strings into CLR values and nested objects and arrays into Dictionary<string,
 * object> and List<object>.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class JSONConvert
{
    public static string ToJson(Dictionary<string, object> value, bool indent = false)
    {
        return JsonConvert.SerializeObject(value, indent ? Formatting.Indented : Formatting.None);
    }

    public static string ToJson(object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    public static T Parse<T>(string strJson)
    {
        return JsonConvert.DeserializeObject<T>(strJson);
    }

    public static Dictionary<string, object> ToDictionary(string strJson)
    {
        // The root is expected to be a JSON object; it is handed to the recursion through an
        // as-cast.
        return ProcessJsonObject(JsonConvert.DeserializeObject(strJson) as JObject);
    }

    private static object ProcessJsonValue(JToken entry)
    {
        if (entry.Type == JTokenType.Boolean)
            return (bool)entry;

        if (entry.Type == JTokenType.Float)
        {
            // JSON floats are narrowed from double to float, so a value such as 0.1234567891 keeps
            // only about seven significant digits.
            return (float)entry;
        }

        if (entry.Type == JTokenType.Integer)
        {
            return (int)entry;
        }

        if (entry.Type == JTokenType.String)
        {
            return (string)entry;
        }

        if (entry.Type == JTokenType.Array)
        {
            return ProcessJsonArray(entry as JArray);
        }

        if (entry.Type == JTokenType.Object)
        {
            return ProcessJsonObject(entry as JObject);
        }

        // Any other token type, such as JSON null or a value Json.NET read as a date, maps to
        // null.
        return null;
    }

    private static Dictionary<string, object> ProcessJsonObject(JObject rawJson)
    {
        Dictionary<string, object> result = new Dictionary<string, object>();

        var enumer = rawJson.GetEnumerator();
        while (enumer.MoveNext())
        {
            // Keys are added in the order the JObject enumerates them.
            result[enumer.Current.Key] = ProcessJsonValue(enumer.Current.Value);
        }

        return result;
    }

    private static List<object> ProcessJsonArray(JArray rawJson)
    {
        List<object> arr = new List<object>();

        for (int i = 0; i < rawJson.Count; ++i)
        {
            arr.Add(ProcessJsonValue(rawJson[i]));
        }

        return arr;
    }

}
