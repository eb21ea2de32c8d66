// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene by name makes a fresh scene
// and runs what the host registered for that name (StandIn/EngineLoop.RegisterScene); the load happens
// at the start of the next frame, as in Unity.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data == null ? null : m_Data.Name; } }
        public int buildIndex { get { return m_Data == null ? -1 : m_Data.BuildIndex; } }
        public bool isLoaded { get { return m_Data != null && m_Data.IsLoaded; } }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseSceneLoaded(SceneData scene, bool additive)
        {
            sceneLoaded?.Invoke(new Scene(scene), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public static Scene GetActiveScene() { return new Scene(EngineLoop.ActiveScene); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.QueueLoad(sceneName, mode == LoadSceneMode.Additive); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return EngineLoop.QueueLoad(sceneName, mode == LoadSceneMode.Additive);
        }
    }
}
