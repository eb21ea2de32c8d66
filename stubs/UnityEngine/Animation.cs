// Stand-in for the Unity engine's legacy animation (Animation, AnimationState, AnimationClip,
// AnimationEvent, AnimationCurve): nothing is posed, but playing states advance with the frame loop,
// honour their wrap mode, queue, and fire the clips' animation events at their times by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1,
        BasedOnClipBounds = 2
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = string.Empty;
        public string stringParameter { get; set; } = string.Empty;
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        [NonSerialized] readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    public sealed class AnimationState
    {
        internal Animation m_Owner;
        internal bool m_Queued;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; }
        public string name { get; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        /// <summary>
        /// Both overloads ignore the transform, so the state keeps covering the whole object; Unity
        /// limits a state with a mixing transform to that bone and, when recursive, its children.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }

        WrapMode EffectiveWrap { get { return wrapMode == WrapMode.Default ? m_Owner.wrapMode : wrapMode; } }

        // Advances the state; returns false when a once-only clip has ended.
        internal bool Advance(float dt)
        {
            float before = time;
            time += dt * speed;
            float len = length;
            WrapMode wrap = EffectiveWrap;
            if (len <= 0f) return wrap == WrapMode.Loop || wrap == WrapMode.PingPong || wrap == WrapMode.ClampForever;
            // PingPong is advanced exactly like Loop, with every pass running forward from the
            // clip's start, whereas Unity plays every second PingPong pass backward.
            if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong)
            {
                // Fire the events crossed in every pass over the clip.
                float from = before, to = time;
                while (to - from > 0f)
                {
                    float passStart = (float)Math.Floor(from / len) * len;
                    float passEnd = Math.Min(to, passStart + len);
                    FireEvents(from - passStart, passEnd - passStart, passEnd >= passStart + len);
                    from = passEnd;
                    if (passEnd >= to) break;
                }
                return true;
            }
            FireEvents(before, Math.Min(time, len), time >= len);
            if (time >= len)
            {
                if (wrap == WrapMode.ClampForever) { time = len; return true; }
                return false;
            }
            return true;
        }

        void FireEvents(float from, float to, bool includeEnd)
        {
            foreach (AnimationEvent evt in clip.events)
            {
                bool inside = evt.time >= from && (evt.time < to || (includeEnd && evt.time <= to));
                if (inside && (evt.time > from || from == 0f)) Messages.SendAnimationEvent(m_Owner.gameObject, evt);
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IEngineTick
    {
        [NonSerialized] Dictionary<string, AnimationState> m_States;
        [NonSerialized] readonly List<AnimationState> m_Queue = new List<AnimationState>();
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new Dictionary<string, AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++) m_States[m_ClipNames[i]] = new AnimationState(this, m_Clips[i], m_ClipNames[i]);
                }
                return m_States;
            }
        }

        public AnimationState this[string name] { get { return States.TryGetValue(name ?? string.Empty, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            int index = m_ClipNames.IndexOf(newName);
            if (index >= 0) { m_Clips[index] = clip; }
            else { m_Clips.Add(clip); m_ClipNames.Add(newName); }
            States[newName] = new AnimationState(this, clip, newName);
            if (this.clip == null) this.clip = clip;
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States.Values) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play() { return clip != null && Play(FindName(clip), PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in States.Values)
            {
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) Stop(s);
            }
            if (!state.enabled) state.time = 0f;
            state.enabled = true;
            return true;
        }

        string FindName(AnimationClip c)
        {
            foreach (KeyValuePair<string, AnimationState> p in States) if (p.Value.clip == c) return p.Key;
            return c.name;
        }

        /// <summary>
        /// Each overload ignores the fade length: the named state starts at once at full weight and
        /// the others stop at once, where Unity blends their weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        /// <summary>
        /// Unity returns a new clone of the state for a queued play; here the named state itself is
        /// queued and returned, so queuing the same name twice gives one entry, and the fade length
        /// and play mode are ignored.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return PlayQueued(animation, queue);
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            return PlayQueued(animation, queue);
        }

        AnimationState PlayQueued(string animation, QueueMode queue)
        {
            AnimationState state = this[animation];
            if (state == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) { Play(animation); return state; }
            if (!m_Queue.Contains(state)) m_Queue.Add(state);
            state.m_Queued = true;
            return state;
        }

        public void Stop()
        {
            foreach (AnimationState s in States.Values) Stop(s);
            m_Queue.Clear();
        }

        public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }

        static void Stop(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        /// <summary>
        /// Both do nothing here: Unity's Sample poses the object from the current states, and
        /// SyncLayer keeps the playback of the layer's states in step.
        /// </summary>
        public void Sample() { }
        public void SyncLayer(int layer) { }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }

        void IEngineTick.EngineTick(float deltaTime)
        {
            foreach (AnimationState s in new List<AnimationState>(States.Values))
            {
                if (!s.enabled) continue;
                if (!s.Advance(deltaTime)) Stop(s);
            }
            if (m_Queue.Count > 0 && !isPlaying)
            {
                AnimationState next = m_Queue[0];
                m_Queue.RemoveAt(0);
                next.m_Queued = false;
                Play(next.name);
            }
        }
    }

    public sealed class Animator : Behaviour
    {
        public string currentState { get; private set; }

        /// <summary>
        /// Only the state name is kept; Unity's Animator would switch its controller to that state,
        /// while here nothing plays or advances.
        /// </summary>
        public void Play(string stateName) { currentState = stateName; }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { m_Keys.AddRange(keys); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        // Adds a key with smooth tangents (slopes through its neighbours); returns its index or -1.
        public int AddKey(float time, float value)
        {
            foreach (Keyframe k in m_Keys) if (k.time == time) return -1;
            m_Keys.Add(new Keyframe(time, value));
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            for (int i = 0; i < m_Keys.Count; i++)
            {
                Keyframe prev = m_Keys[Math.Max(0, i - 1)], next = m_Keys[Math.Min(m_Keys.Count - 1, i + 1)];
                float dt = next.time - prev.time;
                float slope = dt > 0f ? (next.value - prev.value) / dt : 0f;
                Keyframe k = m_Keys[i];
                k.inTangent = k.outTangent = slope;
                m_Keys[i] = k;
            }
            return m_Keys.FindIndex(k => k.time == time);
        }

        // Hermite interpolation between keys; clamped outside the key range.
        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            Keyframe last = m_Keys[m_Keys.Count - 1];
            if (time >= last.time) return last.value;
            for (int i = 0; i < m_Keys.Count - 1; i++)
            {
                Keyframe a = m_Keys[i], b = m_Keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                float t = (time - a.time) / dt;
                float t2 = t * t, t3 = t2 * t;
                float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
                return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
            }
            return last.value;
        }
    }
}
