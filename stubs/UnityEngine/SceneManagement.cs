// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene by name makes a fresh scene
// and runs what the host registered for that name (StandIn/EngineLoop.RegisterScene); the load happens
// at the start of the next frame, as in Unity.
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.QueueLoad(sceneName, mode == LoadSceneMode.Additive); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return EngineLoop.QueueLoad(sceneName, mode == LoadSceneMode.Additive);
        }
    }
}
