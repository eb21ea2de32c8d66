// Stand-in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): nothing is heard; a
// source keeps its settings and plays for the clip's length (or until stopped, when looping).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour, IEngineTick
    {
        [NonSerialized] float m_PlayedFor;
        [NonSerialized] float m_Delay;
        [NonSerialized] readonly List<float> m_OneShots = new List<float>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float minDistance { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public float spread { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            m_PlayedFor = 0f;
            m_Delay = 0f;
            isPlaying = clip != null;
        }

        public void PlayDelayed(float delay)
        {
            Play();
            m_Delay = delay;
        }

        public void Stop()
        {
            isPlaying = false;
            m_OneShots.Clear();
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// volumeScale is ignored here, whereas Unity scales the one-shot's loudness by it; only
        /// the clip length is queued, so the one-shot ends in EngineTick.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) m_OneShots.Add(clip.length);
        }

        void IEngineTick.EngineTick(float deltaTime)
        {
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= deltaTime;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
            if (!isPlaying || clip == null) return;
            if (m_Delay > 0f) { m_Delay -= deltaTime; return; }
            m_PlayedFor += deltaTime;
            if (!loop && m_PlayedFor >= clip.length) isPlaying = false;
        }
    }
}
