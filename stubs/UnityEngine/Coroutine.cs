// Stand-in for the Unity engine (UnityEngine.Coroutine and the yield instructions): what a coroutine
// may yield; the frame loop (StandIn/Coroutines.cs) resumes it when the wait is over.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal Coroutine m_Parent;
        internal StandIn.WaitKind m_Wait;
        internal object m_WaitFor;
        internal float m_ResumeTime;
        internal int m_YieldFrame;
        internal int m_YieldTick;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;
        internal bool m_AllowSceneActivation = true;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_IsDone ? 1f : m_Progress; } }

        public bool allowSceneActivation
        {
            get { return m_AllowSceneActivation; }
            set { m_AllowSceneActivation = value; }
        }

        internal void Complete()
        {
            m_Progress = 1f;
            m_IsDone = true;
        }
    }
}
