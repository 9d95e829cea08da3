// Stand-in for the Unity3D-Flurry-SDK plugin (namespace Analytics). The real SDK is not here:
// these are only the calls AnalyticsManager makes (on Android only). Each call is recorded in
// Flurry.Events and printed as one line.
using System;
using System.Collections.Generic;

namespace Analytics
{
    /// <summary>
    /// Only Instance is called, so here it is a plain lazy singleton, not a component.
    /// </summary>
    public abstract class MonoSingleton<T> where T : MonoSingleton<T>, new()
    {
        private static T mInstance;

        public static T Instance
        {
            get { return mInstance ?? (mInstance = new T()); }
        }
    }

    public class Flurry : MonoSingleton<Flurry>
    {
        public static readonly List<string> Events = new List<string>();

        public void StartSession(string apiKey)
        {
            Record("session " + apiKey);
        }

        internal static void Record(string text)
        {
            Events.Add(text);
            Console.WriteLine("[Flurry] " + text);
        }
    }

    public static class FlurryAndroid
    {
        public static void SetLogEnabled(bool enabled)
        {
            Flurry.Record("log " + (enabled ? "on" : "off"));
        }
    }
}
