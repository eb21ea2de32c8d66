// Stand-in for the Unity engine (UnityEngine.Debug): the game's log, kept by the frame loop and echoed
// where the host points it.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write(string.Empty, message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        static void Write(string prefix, object message)
        {
            EngineLoop.Log(prefix + (message == null ? "Null" : message.ToString()));
        }
    }
}
