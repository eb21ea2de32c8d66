// Stand-in for the Unity engine (UnityEngine.Input): input state only. The host or a test sets which keys
// and mouse buttons are held, the mouse position and the axes; the frame loop works out the
// pressed-this-frame and released-this-frame states at the start of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        F = 102,
        T = 116,
        Home = 278,
        End = 279,
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Ended = 3
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Wanted = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        internal static void ResetState()
        {
            s_Wanted.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyCode k in s_Wanted) if (!s_Held.Contains(k)) s_Down.Add(k);
            foreach (KeyCode k in s_Held) if (!s_Wanted.Contains(k)) s_Up.Add(k);
            s_Held.Clear();
            s_Held.UnionWith(s_Wanted);
        }

        /// <summary>Holds or lets go of a key (or mouse button) from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) s_Wanted.Add(key);
            else s_Wanted.Remove(key);
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return s_Held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(KeyCode.Mouse0 + button); }

        /// <summary>Sets an axis (a stick or the mouse's move) to the value it keeps until set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            s_Axes[axisName] = value;
        }

        public static float GetAxis(string axisName)
        {
            return s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
        }
    }
}
