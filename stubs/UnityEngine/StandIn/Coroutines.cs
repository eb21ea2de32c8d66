// Stand-in for the Unity engine: the coroutine scheduler. A coroutine runs at once up to its first
// yield, then the frame loop resumes it after Update (null, WaitForSeconds on scaled time, WWW and
// AsyncOperation once done), after FixedUpdate (WaitForFixedUpdate) or at the end of the frame
// (WaitForEndOfFrame); a yielded Coroutine or IEnumerator is waited for. It stops with its object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal enum WaitKind
    {
        NextFrame,
        Seconds,
        FixedUpdate,
        EndOfFrame,
        Child,
        Until
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static int s_Tick;

        internal static void Reset() { s_Running.Clear(); }

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if ((object)owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_MethodName = methodName;
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            if (co.m_Done) return;
            if (co.m_Owner.m_Destroyed)
            {
                Finish(co, false);
                return;
            }
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.m_Done) return;
            if (!more)
            {
                Finish(co, true);
                return;
            }
            object current = co.m_Routine.Current;
            co.m_WaitFor = current;
            co.m_YieldFrame = Time.frameCount;
            co.m_YieldTick = s_Tick;
            if (current is WaitForSeconds wait)
            {
                co.m_Wait = WaitKind.Seconds;
                co.m_ResumeTime = Time.time + wait.m_Seconds;
            }
            else if (current is WaitForFixedUpdate) co.m_Wait = WaitKind.FixedUpdate;
            else if (current is WaitForEndOfFrame) co.m_Wait = WaitKind.EndOfFrame;
            else if (current is Coroutine child)
            {
                if (child.m_Done) co.m_Wait = WaitKind.NextFrame;
                else
                {
                    co.m_Wait = WaitKind.Child;
                    child.m_Parent = co;
                }
            }
            else if (current is IEnumerator nested && !(current is CustomYieldInstruction))
            {
                co.m_Wait = WaitKind.Child;
                Coroutine inner = new Coroutine();
                inner.m_Owner = co.m_Owner;
                inner.m_Routine = nested;
                inner.m_Parent = co;
                co.m_WaitFor = inner;
                s_Running.Add(inner);
                Advance(inner);
            }
            else if (current is AsyncOperation || current is WWW || current is CustomYieldInstruction) co.m_Wait = WaitKind.Until;
            else co.m_Wait = WaitKind.NextFrame;
        }

        static void Finish(Coroutine co, bool resumeParent)
        {
            co.m_Done = true;
            s_Running.Remove(co);
            Coroutine parent = co.m_Parent;
            co.m_Parent = null;
            if (parent != null && !parent.m_Done && parent.m_Wait == WaitKind.Child && ReferenceEquals(parent.m_WaitFor, co))
            {
                if (resumeParent) Advance(parent);
                else Finish(parent, false);
            }
        }

        static bool Ready(Coroutine co, WaitKind phase)
        {
            if (co.m_Done) return false;
            switch (co.m_Wait)
            {
                case WaitKind.NextFrame: return phase == WaitKind.NextFrame && Time.frameCount > co.m_YieldFrame;
                case WaitKind.Seconds: return phase == WaitKind.NextFrame && Time.frameCount > co.m_YieldFrame && Time.time >= co.m_ResumeTime;
                case WaitKind.FixedUpdate: return phase == WaitKind.FixedUpdate && co.m_YieldTick < s_Tick;
                case WaitKind.EndOfFrame: return phase == WaitKind.EndOfFrame && co.m_YieldTick < s_Tick;
                case WaitKind.Until:
                    if (phase != WaitKind.NextFrame || Time.frameCount <= co.m_YieldFrame) return false;
                    if (co.m_WaitFor is AsyncOperation op) return op.isDone;
                    if (co.m_WaitFor is WWW www) return www.isDone;
                    if (co.m_WaitFor is CustomYieldInstruction custom) return !custom.keepWaiting;
                    return true;
                default: return false;
            }
        }

        // Resumes every coroutine whose wait ends in this phase of the frame.
        internal static void Run(WaitKind phase)
        {
            s_Tick++;
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner.m_Destroyed) { Finish(co, false); continue; }
                if (Ready(co, phase)) Advance(co);
            }
        }

        public static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null || routine.m_Owner != owner || routine.m_Done) return;
            Finish(routine, true);
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == owner && ReferenceEquals(co.m_Routine, routine)) Finish(co, true);
            }
        }

        public static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == owner && co.m_MethodName == methodName) Finish(co, true);
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner)) { co.m_Parent = null; Finish(co, false); }
            }
        }

    }

    // MonoBehaviour.Invoke: the method runs once its delay has passed, if its object is active.
    internal static class Invoker
    {
        sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Reset() { s_Entries.Clear(); }

        public static void Add(MonoBehaviour owner, string method, float time)
        {
            s_Entries.Add(new Entry { Owner = owner, Method = method, At = Time.time + time });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            s_Entries.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
        }

        internal static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.Owner.m_Destroyed) { s_Entries.Remove(e); continue; }
                if (Time.time < e.At || !s_Entries.Contains(e)) continue;
                s_Entries.Remove(e);
                if (e.Owner.m_GameObject != null && e.Owner.m_GameObject.activeInHierarchy) Messages.Call(e.Owner, e.Method);
            }
        }
    }
}
