// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's "destroyed equals null" comparison,
// Instantiate (hierarchy clone), Destroy at the end of the frame, DontDestroyOnLoad and FindObject(s)OfType.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextInstanceId;

        [NonSerialized] internal int m_InstanceID = ++s_NextInstanceId;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name = string.Empty;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        internal static bool IsAlive(Object o) { return (object)o != null && !o.m_Destroyed; }

        public static implicit operator bool(Object exists) { return IsAlive(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !IsAlive(x), yNull = !IsAlive(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is not read, and the object goes to EngineLoop.DestroyNow either
        /// way. Unity refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj)) return;
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            if (IsAlive(go)) EngineLoop.MarkDontDestroyOnLoad(go);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineLoop.FindObjects(type, false)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        /// <summary>As in Unity, the array's element type is the type asked for, so `as T[]` holds.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>(EngineLoop.FindObjects(type, false));
            Object[] array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineLoop.FindObjects(typeof(T), false)) list.Add((T)o);
            return list.ToArray();
        }
    }

}
