// Stand-in for the Unity engine (UnityEngine.GameObject): active state, layer, tag, components with
// Unity's lookup rules (the InChildren/InParent forms skip inactive objects unless asked), SendMessage
// by reflection, and Find.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal SceneData m_Scene;
        [NonSerialized] int m_Layer;
        [NonSerialized] string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) EngineLoop.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here, whereas Unity refuses a layer outside 0 to 31 and reports an
            // error.
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, whereas Unity rejects a tag that is not defined in the
            // project.
            set { m_Tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// A plain string comparison, so a tag that is not defined just gives false, whereas Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.RefreshHierarchy(this);
        }

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponent(this, componentType);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (Alive(c) && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        static bool Alive(Component c) { return !c.m_Destroyed; }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            CollectComponents(type, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<Component> list = new List<Component>();
            CollectComponents(typeof(T), list);
            return Cast<T>(list);
        }

        internal void CollectComponents(Type type, List<Component> list)
        {
            foreach (Component c in m_Components)
            {
                if (Alive(c) && type.IsInstanceOfType(c)) list.Add(c);
            }
        }

        static T[] Cast<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_Transform.m_Children)
            {
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            return Cast<T>(list);
        }

        internal void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            CollectComponents(type, list);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.CollectInChildren(type, includeInactive, list);
            }
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                received |= Messages.Send(t.gameObject, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            bool received = Messages.Send(go, methodName, parameter);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                received |= Broadcast(child.gameObject, methodName, parameter);
            }
            return received;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rooted = name.StartsWith("/");
                string path = rooted ? name.Substring(1) : name;
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in EngineLoop.LiveObjects())
                {
                    if (go.name != first || !go.activeInHierarchy) continue;
                    if (rooted && go.m_Transform.m_Parent != null) continue;
                    Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }
}
