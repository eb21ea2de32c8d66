// Stand-in for the Unity engine (UnityEngine.Application): the platform, the data paths under the data
// root the host sets, network reachability, Quit (ends the frame loop) and the legacy level loading.
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        /// <summary>The platform the game believes it runs on; the host or a test may set it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        /// <summary>The network state the game sees; the host or a test may set it.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }

        public static string streamingAssetsPath { get { return Path.Combine(EngineLoop.DataRoot, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                string path = EngineLoop.PersistentRoot;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { EngineLoop.QuitRequested = true; }

        public static void LoadLevel(string name) { EngineLoop.QueueLoad(name, false); }

        public static void LoadLevelAdditive(string name) { EngineLoop.QueueLoad(name, true); }
    }
}
