// Stand-in for Unity's player loop (Unity is not here): the stand-in's own PlayerLoop class the host drives, and the object registry and message sending behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: it runs frames, resets everything, and passes focus changes.</summary>
    public static class PlayerLoop
    {
        /// <summary>Unscaled seconds per frame (also the fixed step).</summary>
        public static float FrameTime = 0.02f;

        public static bool QuitRequested { get; internal set; }

        /// <summary>One frame: pending scene load; pending Awake/OnEnable; Start (creation order); FixedUpdate, trigger
        /// check and WaitForFixedUpdate routines; Update; agents; due routines and Invokes; LateUpdate;
        /// WaitForEndOfFrame routines; deferred Destroys; time advances; one-frame input clears.</summary>
        public static void Frame()
        {
            Input.BeginFrame();
            Engine.Phase = Phase.Start;
            SceneManager.ApplyPending();
            Engine.SyncAll();
            foreach (var b in Engine.Behaviours.ToArray())
                if (!b.started && Engine.Runs(b)) { b.started = true; Engine.Send(b, "Start"); }

            Engine.Phase = Phase.Fixed;
            Engine.SendToRunning("FixedUpdate");
            Physics.Step();
            Engine.Phase = Phase.FixedCoroutines;
            Scheduler.Run(Phase.FixedCoroutines);

            Engine.Phase = Phase.Update;
            Engine.SendToRunning("Update");
            NavMeshAgent.StepAll(Time.deltaTime);
            Engine.Phase = Phase.Coroutines;
            Scheduler.Run(Phase.Coroutines);
            Scheduler.RunInvokes();

            Engine.Phase = Phase.Late;
            Engine.SendToRunning("LateUpdate");
            Engine.Phase = Phase.EndOfFrame;
            Scheduler.Run(Phase.EndOfFrame);

            Engine.Phase = Phase.Cleanup;
            Engine.FlushDestroys();
            Time.Advance();
            Input.EndFrame();
            Engine.Phase = Phase.Idle;
        }

        /// <summary>Runs frames for that much unscaled time; stops early once the game has asked to quit.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>A fresh start: every object goes (no messages), pending work, time, input, the screen size, the
        /// PlayerPrefs cache, the quit request and the active scene are cleared. Registered scene builders stay.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.Objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            Engine.Objects.Clear();
            Engine.Behaviours.Clear();
            Engine.PendingDestroy.Clear();
            Engine.TimedDestroy.Clear();
            Engine.Suspend = 0;
            Engine.Phase = Phase.Idle;
            Scheduler.Clear();
            Physics.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.ClearCache();
            SceneManager.ResetState();
            QuitRequested = false;
        }

        /// <summary>The app gains or loses focus: OnApplicationFocus(hasFocus), then OnApplicationPause(!hasFocus), on every live behaviour.</summary>
        public static void SetFocus(bool hasFocus)
        {
            Engine.Broadcast("OnApplicationFocus", typeof(bool), hasFocus);
            Engine.Broadcast("OnApplicationPause", typeof(bool), !hasFocus);
        }
    }

    internal enum Phase { Idle, Start, Fixed, FixedCoroutines, Update, Coroutines, Late, EndOfFrame, Cleanup }

    /// <summary>Every object, the message sending by name, and the bookkeeping of Awake/OnEnable/OnDisable/OnDestroy.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();   // creation order
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static readonly List<(Object obj, double due)> TimedDestroy = new List<(Object, double)>();
        internal static int Suspend;    // > 0 while a scene is built or a copy is made: messages wait until it is whole
        internal static int Sequence;
        internal static Phase Phase;

        static readonly Dictionary<(Type, string, Type), MethodInfo> sMethods = new Dictionary<(Type, string, Type), MethodInfo>();

        /// <summary>The script's method of that name (declared in its class or a base, any access) taking no argument or one of argType.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            if (sMethods.TryGetValue(key, out var found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
                }
            sMethods[key] = found;
            return found;
        }

        /// <summary>Calls a message if the script has it. An exception is printed and the loop goes on; a returned IEnumerator runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string name, Type argType = null, object arg = null)
        {
            var m = FindMethod(b.GetType(), name, argType);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, argType == null ? null : new[] { arg });
                if (r is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Running: live, active in the hierarchy, enabled and past OnEnable.</summary>
        internal static bool Runs(MonoBehaviour b) =>
            !b.destroyed && b.enabled && b.enabledSent && b.mGameObject != null && b.mGameObject.activeInHierarchy && b.mGameObject.IsLive;

        internal static void SendToRunning(string message)
        {
            foreach (var b in Behaviours.ToArray())
                if (b.started && Runs(b)) Send(b, message);
        }

        /// <summary>To every awake behaviour on a live active object (focus, pause, quit).</summary>
        internal static void Broadcast(string message, Type argType = null, object arg = null)
        {
            foreach (var b in Behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.mGameObject.activeInHierarchy && b.mGameObject.IsLive) Send(b, message, argType, arg);
        }

        /// <summary>Brings one behaviour's messages up to date with its object's state: Awake once active, OnEnable/OnDisable as it turns on and off.</summary>
        internal static void Sync(MonoBehaviour b)
        {
            if (Suspend > 0 || b.destroyed || b.mGameObject == null || !b.mGameObject.IsLive) return;
            GameObject go = b.mGameObject;
            bool active = go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                active = !b.destroyed && go.activeInHierarchy && go.IsLive;
            }
            bool on = active && b.enabled;
            if (on && !b.enabledSent) { b.enabledSent = true; Send(b, "OnEnable"); }
            else if (!on && b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
            if (!active) Scheduler.StopAll(b);
        }

        internal static void SyncTree(GameObject go)
        {
            if (Suspend > 0 || go == null || !go.IsLive) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) Sync(b);
        }

        internal static void SyncAll()
        {
            if (Suspend > 0) return;
            foreach (var b in Behaviours.ToArray()) Sync(b);
        }

        internal static void FlushDestroys()
        {
            foreach (var d in TimedDestroy.FindAll(d => Time.sTime + 1e-6 >= d.due)) { TimedDestroy.Remove(d); Object.Destroy(d.obj); }
            while (PendingDestroy.Count > 0)
            {
                var batch = PendingDestroy.ToArray();
                PendingDestroy.Clear();
                DestroyNow(batch);
            }
        }

        /// <summary>Destroys objects (with their children) and components now: OnDisable on all of them, then OnDestroy, then they equal null.</summary>
        internal static void DestroyNow(IEnumerable<Object> targets)
        {
            var gameObjects = new List<GameObject>();
            var parts = new List<Component>();
            foreach (var o in targets)
            {
                if (o is GameObject go && !go.destroyed)
                {
                    foreach (var t in go.GetComponentsInChildren<Transform>(true))
                        if (!gameObjects.Contains(t.gameObject)) gameObjects.Add(t.gameObject);
                }
                else if (o is Component c && !c.destroyed && !(c is Transform)) parts.Add(c);
            }
            var scripts = new List<MonoBehaviour>();
            foreach (var go in gameObjects)
                foreach (var c in go.components) if (c is MonoBehaviour b && !scripts.Contains(b)) scripts.Add(b);
            foreach (var c in parts) if (c is MonoBehaviour b && !scripts.Contains(b)) scripts.Add(b);

            foreach (var b in scripts)
                if (b.enabledSent && !b.destroyed) { b.enabledSent = false; Send(b, "OnDisable"); }
            foreach (var b in scripts)
                if (b.awoken && !b.destroyed) Send(b, "OnDestroy");

            var gone = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var c in parts)
            {
                c.destroyed = true; gone.Add(c);
                c.mGameObject?.components.Remove(c);
                Scheduler.CancelInvoke(c as MonoBehaviour, null);
            }
            foreach (var go in gameObjects)
            {
                if (!gameObjects.Contains(go.transform.parent?.gameObject)) go.transform.SetParentRaw(null);
                go.destroyed = true; gone.Add(go);
                foreach (var c in go.components) { c.destroyed = true; gone.Add(c); if (c is MonoBehaviour b) Scheduler.CancelInvoke(b, null); }
            }
            foreach (var b in scripts) Scheduler.StopAll(b);
            Objects.RemoveAll(g => gone.Contains(g));
            Behaviours.RemoveAll(b => gone.Contains(b));
        }
    }
}
