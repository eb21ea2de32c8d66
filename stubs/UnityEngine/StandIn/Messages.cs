// Stand-in for the Unity engine: finds and calls a script's message methods (Awake, Update, OnClick, ...)
// by name through reflection, as Unity does; an exception in a message is logged and the caller goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Finds message methods by name once per type and name and caches them, then picks the
    /// overload that fits the given value. Whatever a message throws is logged, and the caller
    /// carries on. One rule differs from Unity and is noted where the method is invoked.
    /// </summary>
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        // All methods of that name on the type and its bases, most derived first.
        static MethodInfo[] Find(Type type, string name)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Flags))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                    }
                }
                found = list.ToArray();
                s_Cache[(type, name)] = found;
                return found;
            }
        }

        // Picks the overload that fits the argument: one parameter when a value is given and the
        // method takes one, else a parameterless method (Unity calls it and drops the value).
        static MethodInfo Pick(MethodInfo[] methods, object value, bool hasValue, out object[] args)
        {
            MethodInfo noArg = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    args = new object[] { value };
                    return m;
                }
                if (ps.Length == 0 && noArg == null) noArg = m;
            }
            if (noArg != null) { args = null; return noArg; }
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && !hasValue)
                {
                    args = new object[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
                    return m;
                }
            }
            args = null;
            return null;
        }

        public static bool Call(object target, string name) { return Call(target, name, null, false); }

        public static bool Call(object target, string name, object value) { return Call(target, name, value, true); }

        static bool Call(object target, string name, object value, bool hasValue)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value, hasValue, out object[] args);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, args);
                // Any message that returns IEnumerator is started as a coroutine here, Update
                // included. Unity starts such a method only for Start and similar events, and
                // reports an error when Update is written as a coroutine.
                if (result is IEnumerator routine && target is MonoBehaviour mb) Coroutines.Start(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        public static IEnumerator InvokeForEnumerator(object target, string name, object value)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value, value != null, out object[] args);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
            try
            {
                return (IEnumerator)m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // SendMessage: every script on an active object that has the method gets it.
        public static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                received |= Call(c, name, value, true);
            }
            return received;
        }
        // An animation event reaches the scripts of its object with the parameter their method takes.
        internal static void SendAnimationEvent(GameObject go, AnimationEvent evt)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                foreach (MethodInfo m in Find(c.GetType(), evt.functionName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    object arg = null;
                    if (ps.Length == 1)
                    {
                        Type t = ps[0].ParameterType;
                        arg = t == typeof(string) ? evt.stringParameter : t == typeof(float) ? evt.floatParameter : t == typeof(int) ? evt.intParameter
                            : t == typeof(AnimationEvent) ? evt : evt.objectReferenceParameter;
                    }
                    received = true;
                    try
                    {
                        m.Invoke(c, ps.Length == 1 ? new[] { arg } : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                    }
                    break;
                }
            }
            if (!received && evt.messageOptions == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("AnimationEvent '" + evt.functionName + "' has no receiver!");
            }
        }
    }
}
