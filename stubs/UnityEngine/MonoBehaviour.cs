// Stand-in for UnityEngine's MonoBehaviour, coroutines, yield instructions and Invoke (Unity is not here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A script. The player loop calls its messages (Awake, Start, Update, ...) by name, whatever their access level.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal int order;          // creation order: Start runs in this order
        internal bool awoken;        // Awake has run
        internal bool enabledSent;   // OnEnable has run and OnDisable has not since
        internal bool started;       // Start has run

        /// <summary>Runs the routine at once up to its first yield, then resumes it as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || mGameObject == null || !mGameObject.IsLive || !mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Scheduler.Stop(routine); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Scheduler.All.ToArray())
                if (c.owner == this && c.routine == routine) Scheduler.Stop(c);
        }
        public void StopAllCoroutines() => Scheduler.StopAll(this);

        /// <summary>Calls the named method (no parameters, any access level) after the given scaled seconds.</summary>
        public void Invoke(string methodName, float time) => Scheduler.Invoke(this, methodName, time);
        public void CancelInvoke() => Scheduler.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Scheduler.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Scheduler.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    /// <summary>Waits the given scaled seconds (Time.timeScale applies).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A yield that keeps the coroutine waiting while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits the given unscaled seconds.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double mUntil = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (mUntil < 0) mUntil = Time.sUnscaledTime + waitTime;
                if (Time.sUnscaledTime + 1e-6 < mUntil) return true;
                mUntil = -1;
                return false;
            }
        }
        public override void Reset() { mUntil = -1; }
    }

    /// <summary>A running coroutine, as StartCoroutine returns it.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal WaitKind kind;
        internal double until;          // scaled time for WaitForSeconds
        internal int frame;             // first frame it may resume in
        internal object target;         // AsyncOperation or Coroutine waited on
        internal Coroutine child;       // nested routine it waits for
        internal List<Coroutine> waiters;
        internal Coroutine() { }
    }

    internal enum WaitKind { NextFrame, Seconds, FixedUpdate, EndOfFrame, Async, Routine }

    /// <summary>Runs coroutines and Invokes at their points of the frame.</summary>
    internal static class Scheduler
    {
        internal static readonly List<Coroutine> All = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due, int frame)> sInvokes = new List<(MonoBehaviour, string, double, int)>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            All.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Resumes the routine up to its next yield and notes what it waits for.</summary>
        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.done) return;
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                // Between frames (a host call) "the next frame" is the coming one.
                int frame = Time.frameCount, next = Engine.Phase == Phase.Idle ? frame : frame + 1;
                c.target = null;
                switch (c.routine.Current)
                {
                    case WaitForSeconds w:
                        c.kind = WaitKind.Seconds; c.until = Time.sTime + w.seconds; c.frame = next; return;
                    case WaitForFixedUpdate _:
                        c.kind = WaitKind.FixedUpdate; c.frame = Engine.Phase < Phase.FixedCoroutines ? frame : frame + 1; return;
                    case WaitForEndOfFrame _:
                        c.kind = WaitKind.EndOfFrame; c.frame = Engine.Phase < Phase.EndOfFrame ? frame : frame + 1; return;
                    case AsyncOperation op:
                        c.kind = WaitKind.Async; c.target = op; c.frame = next; return;
                    case Coroutine other:
                        if (other.done) { c.kind = WaitKind.NextFrame; c.frame = next; return; }
                        c.kind = WaitKind.Routine; c.target = other;
                        (other.waiters ??= new List<Coroutine>()).Add(c);
                        return;
                    case IEnumerator nested:
                        var child = new Coroutine { owner = c.owner, routine = nested, waiters = new List<Coroutine> { c } };
                        c.kind = WaitKind.Routine; c.target = child; c.child = child;
                        All.Add(child);
                        Step(child);
                        return;
                    default:
                        c.kind = WaitKind.NextFrame; c.frame = next; return;
                }
            }
        }

        /// <summary>A routine ran to its end: those waiting for it go on at once.</summary>
        static void Finish(Coroutine c)
        {
            c.done = true;
            if (c.waiters == null) return;
            foreach (var w in c.waiters.ToArray())
                if (!w.done && w.kind == WaitKind.Routine && w.target == c) { w.target = null; w.child = null; Step(w); }
        }

        internal static void Stop(Coroutine c)
        {
            for (; c != null && !c.done; c = c.child) c.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in All) if (c.owner == owner) c.done = true;
        }

        static bool OwnerRuns(MonoBehaviour b) => !b.destroyed && b.mGameObject != null && b.mGameObject.activeInHierarchy && b.mGameObject.IsLive;

        /// <summary>Resumes every routine waiting for this point of the frame.</summary>
        internal static void Run(Phase phase)
        {
            int frame = Time.frameCount;
            foreach (var c in All.ToArray())
            {
                if (c.done) continue;
                if (!OwnerRuns(c.owner)) { c.done = true; continue; }
                if (frame < c.frame) continue;
                bool ready;
                switch (c.kind)
                {
                    case WaitKind.FixedUpdate: ready = phase == Phase.FixedCoroutines; break;
                    case WaitKind.EndOfFrame: ready = phase == Phase.EndOfFrame; break;
                    case WaitKind.NextFrame: ready = phase == Phase.Coroutines; break;
                    case WaitKind.Seconds: ready = phase == Phase.Coroutines && Time.sTime + 1e-6 >= c.until; break;
                    case WaitKind.Async: ready = phase == Phase.Coroutines && ((AsyncOperation)c.target).isDone; break;
                    default: ready = false; break;
                }
                if (ready) Step(c);
            }
            All.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) =>
            sInvokes.Add((owner, method, Time.sTime + time, Engine.Phase == Phase.Idle ? Time.frameCount : Time.frameCount + 1));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            sInvokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            sInvokes.Exists(i => i.owner == owner && i.method == method);

        internal static void RunInvokes()
        {
            sInvokes.RemoveAll(i => i.owner.destroyed);
            foreach (var inv in sInvokes.ToArray())
            {
                if (Time.frameCount < inv.frame || Time.sTime + 1e-6 < inv.due || !OwnerRuns(inv.owner)) continue;
                sInvokes.Remove(inv);
                if (Engine.FindMethod(inv.owner.GetType(), inv.method, null) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Engine.Send(inv.owner, inv.method);
            }
        }

        internal static void Clear() { All.Clear(); sInvokes.Clear(); }
    }

    /// <summary>A scene load in progress: progress reaches 0.9 the next frame, and the load completes (isDone) the frame after.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}
