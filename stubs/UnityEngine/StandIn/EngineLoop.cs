// Stand-in for the Unity engine: the world and the frame loop that the host drives. It keeps the live
// objects and scenes, calls the life-cycle messages (Awake, OnEnable, Start, Update, FixedUpdate,
// LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded, OnApplicationPause/Quit), resumes coroutines,
// runs Invoke, steps physics, animation, audio and navigation, and destroys objects at the end of the frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.StandIn
{
    public sealed class SceneData
    {
        public string Name;
        public int BuildIndex;
        public bool IsLoaded;
    }

    // A component that the loop advances every frame (animation, audio, navigation agents).
    internal interface IEngineTick
    {
        void EngineTick(float deltaTime);
    }

    public static class EngineLoop
    {
        sealed class PendingLoad
        {
            public string Name;
            public bool Additive;
            public AsyncOperation Operation;
        }

        sealed class DestroyEntry
        {
            public Object Target;
            public float At;
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Component> s_Tickables = new List<Component>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();
        static readonly List<PendingLoad> s_PendingLoads = new List<PendingLoad>();
        static readonly List<string> s_SceneNames = new List<string>();
        static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        static readonly List<SceneData> s_LoadedScenes = new List<SceneData>();
        static SceneData s_ActiveScene;
        static SceneData s_CreateScene;
        static readonly SceneData s_DontDestroyScene = new SceneData { Name = "DontDestroyOnLoad", BuildIndex = -1, IsLoaded = true };
        static float s_FixedAccumulator;
        static string s_DataRoot;
        static string s_PersistentRoot;

        static EngineLoop() { Reset(); }

        /// <summary>The folder that stands for the player's data (StreamingAssets, Resources, bundles).</summary>
        public static string DataRoot
        {
            get { return s_DataRoot ?? Path.GetFullPath("data"); }
            set { s_DataRoot = value == null ? null : Path.GetFullPath(value); }
        }

        /// <summary>Where persistentDataPath points; by default a folder under the data root.</summary>
        public static string PersistentRoot
        {
            get { return s_PersistentRoot ?? Path.Combine(DataRoot, "Persistent"); }
            set { s_PersistentRoot = value == null ? null : Path.GetFullPath(value); }
        }

        /// <summary>The time one frame advances, in seconds.</summary>
        public static float FrameTime = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Every line the game logged (Debug.Log and the like), in order.</summary>
        public static readonly List<string> LogLines = new List<string>();

        /// <summary>Where log lines are echoed; the host points it at the console.</summary>
        public static TextWriter LogWriter;

        /// <summary>Clears the world, the scenes, time and input: a fresh player (tests call it). The live
        /// objects are destroyed first, as when the player quits (their OnDisable/OnDestroy run).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyObject(go, false);
            }
            foreach (GameObject go in s_Objects.ToArray()) go.m_Destroyed = true;
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Tickables.Clear();
            s_StartQueue.Clear();
            s_DestroyQueue.Clear();
            s_PendingLoads.Clear();
            s_SceneNames.Clear();
            s_SceneBuilders.Clear();
            s_LoadedScenes.Clear();
            Coroutines.Reset();
            Invoker.Reset();
            Physics.ResetWorld();
            Input.ResetState();
            Time.ResetClock();
            PlayerPrefs.Reload();
            s_FixedAccumulator = 0f;
            QuitRequested = false;
            LogLines.Clear();
            s_ActiveScene = new SceneData { Name = string.Empty, BuildIndex = -1, IsLoaded = true };
            s_LoadedScenes.Add(s_ActiveScene);
            s_CreateScene = null;
        }

        /// <summary>Says what a scene holds: loading it by name runs the builder in a fresh scene.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!s_SceneNames.Contains(name)) s_SceneNames.Add(name);
            s_SceneBuilders[name] = build;
        }

        internal static void Log(string line)
        {
            LogLines.Add(line);
            LogWriter?.WriteLine(line);
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            go.m_Scene = s_CreateScene ?? s_ActiveScene;
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed) yield return go;
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            bool wantsObject = typeof(GameObject).IsAssignableFrom(type);
            foreach (GameObject go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (wantsObject) { yield return go; continue; }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        internal static void MarkDontDestroyOnLoad(GameObject go)
        {
            // Given a child, this moves its whole root into the DontDestroyOnLoad scene, unlike
            // Unity, which warns and applies DontDestroyOnLoad only to root objects.
            go.transform.root.gameObject.m_Scene = s_DontDestroyScene;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (needed != null && !needed.IsAbstract && go.GetComponent(needed) == null) AddComponent(go, needed);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            return c;
        }

        // Adds a created component to its object without running any message.
        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_IsAsset) return;
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (c is IEngineTick) s_Tickables.Add(c);
            if (c is Collider || c is Rigidbody) Physics.Add(c);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and switch.
        internal static void RefreshBehaviour(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || (object)mb.m_GameObject == null || mb.m_GameObject.m_IsAsset || mb.m_Destroyed) return;
            bool objectActive = mb.m_GameObject.activeInHierarchy;
            if (objectActive && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.m_Destroyed) return;
            }
            bool shouldRun = objectActive && mb.m_Enabled;
            if (shouldRun && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                Messages.Call(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    s_StartQueue.Add(mb);
                }
            }
            else if (!shouldRun && mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
            if (!objectActive) Coroutines.StopAll(mb);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            if (go.m_IsAsset) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b) RefreshBehaviour(b);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                RefreshHierarchy(child.gameObject);
            }
        }

        internal static void OnParentChanged(Transform t)
        {
            GameObject go = t.gameObject;
            if ((object)go == null || go.m_IsAsset) return;
            if (t.m_Parent == null && go.m_Scene == null) go.m_Scene = s_ActiveScene;
            RefreshHierarchy(go);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            s_DestroyQueue.Add(new DestroyEntry { Target = obj, At = Time.time + Math.Max(0f, delay) });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go) DestroyObject(go, true);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyObject(GameObject go, bool detach)
        {
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyObject(child.gameObject, false);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Transform)) DestroyComponent(c);
            }
            // Detached while alive: a destroyed object equals no other, so the list could not find it after.
            if (detach && go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            go.m_Destroyed = true;
            go.transform.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb && !mb.m_GameObject.m_IsAsset)
            {
                if (mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
                Invoker.Cancel(mb, null);
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
            c.m_GameObject.m_Components.Remove(c);
            s_Tickables.Remove(c);
            if (c is Collider || c is Rigidbody) Physics.Remove(c);
        }

        // ---- scenes ----

        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            s_PendingLoads.Add(new PendingLoad { Name = name, Additive = additive, Operation = op });
            return op;
        }

        static void ProcessPendingLoads()
        {
            while (s_PendingLoads.Count > 0)
            {
                PendingLoad load = s_PendingLoads[0];
                if (!load.Operation.allowSceneActivation)
                {
                    load.Operation.m_Progress = 0.9f;
                    return;
                }
                s_PendingLoads.RemoveAt(0);
                PerformLoad(load.Name, load.Additive);
                load.Operation.Complete();
            }
        }

        static void PerformLoad(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene != s_DontDestroyScene) DestroyObject(go, true);
                }
                s_LoadedScenes.Clear();
            }
            // A name never passed to RegisterScene still loads, as an empty scene that keeps the
            // next build index. For example, the first unknown name after two registered ones gets
            // 2. Unity instead logs that the scene is not in the build settings and loads nothing.
            int index = s_SceneNames.IndexOf(name);
            if (index < 0)
            {
                s_SceneNames.Add(name);
                index = s_SceneNames.Count - 1;
            }
            SceneData scene = new SceneData { Name = name, BuildIndex = index, IsLoaded = true };
            s_LoadedScenes.Add(scene);
            if (!additive) s_ActiveScene = scene;
            s_CreateScene = scene;
            Time.OnLevelLoaded();
            try
            {
                if (s_SceneBuilders.TryGetValue(name, out Action build)) build?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_CreateScene = null;
            }
            Log("[engine] Loaded scene " + name + (additive ? " (additive)" : string.Empty));
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Messages.Call(mb, "OnLevelWasLoaded", index);
            }
        }

        // ---- the frame ----

        /// <summary>Runs one frame. Returns false once the game asked to quit.</summary>
        public static bool Step() { return Step(FrameTime); }

        public static bool Step(float deltaTime)
        {
            if (QuitRequested) return false;
            ProcessPendingLoads();
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();

            s_FixedAccumulator += Time.deltaTime;
            int fixedSteps = 0;
            while (s_FixedAccumulator >= Time.fixedDeltaTime && fixedSteps < 16)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                fixedSteps++;
                Time.BeginFixedStep();
                SendToRunning("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Coroutines.Run(WaitKind.FixedUpdate);
                Time.EndFixedStep();
            }
            if (fixedSteps == 16) s_FixedAccumulator = 0f;

            // Start runs only after the fixed steps, and SendToRunning skips scripts not yet
            // started, so a script enabled since the last frame gets no FixedUpdate in its first
            // frame. In Unity, Start comes before the first FixedUpdate.
            RunStarts();
            SendToRunning("Update");
            Coroutines.Run(WaitKind.NextFrame);
            Invoker.Run();
            foreach (Component c in s_Tickables.ToArray())
            {
                if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) continue;
                if (c is Behaviour b && !b.m_Enabled) continue;
                try
                {
                    ((IEngineTick)c).EngineTick(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            SendToRunning("LateUpdate");
            Coroutines.Run(WaitKind.EndOfFrame);
            ProcessDestroyQueue();

            // Quitting sends OnApplicationQuit but leaves every object alive, and their OnDisable
            // and OnDestroy wait for Reset. Unity runs them right after OnApplicationQuit.
            if (QuitRequested)
            {
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Destroyed) Messages.Call(mb, "OnApplicationQuit");
                }
                return false;
            }
            return true;
        }

        /// <summary>Runs frames until the game quits or the limit is reached; returns the frames run.</summary>
        public static int Run(int maxFrames)
        {
            int frames = 0;
            while (frames < maxFrames && Step()) frames++;
            return frames;
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 64 && s_StartQueue.Count > 0; guard++)
            {
                MonoBehaviour[] batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnableCalled) continue;
                    mb.m_Started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        static void SendToRunning(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Started || !mb.m_OnEnableCalled) continue;
                Messages.Call(mb, message);
            }
        }

        static void ProcessDestroyQueue()
        {
            foreach (DestroyEntry e in s_DestroyQueue.ToArray())
            {
                if (Time.time < e.At) continue;
                s_DestroyQueue.Remove(e);
                if (!e.Target.m_Destroyed) DestroyNow(e.Target);
            }
        }
    }
}
