// Stand-in for the Unity engine: scenes and prefabs are engine assets and are not written, so objects
// built for a scene or read from a placeholder prefab get blank children for the serialized reference
// fields their scripts declare (a UILabel field gets a child holding a UILabel), and empty arrays,
// lists and strings, as Unity's deserializer leaves them. A placeholder prefab is a text file: its first
// line names the root's scripts, each further "child/path: Type, Type" line adds a child with scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// Builds scene objects and placeholder-prefab objects, then fills each script's unset
    /// reference fields with new children, recursing through nested scripts and serializable values
    /// up to MaxDepth. Create adds its scripts while the object is inactive, so their Awake and
    /// OnEnable run only at SetActive and see the filled fields. Unity has no class like this one;
    /// only the field contents that scripts end up seeing imitate Unity's deserializer.
    /// </summary>
    public static class Placeholders
    {
        const int MaxDepth = 4;

        /// <summary>An object of the scene with these scripts, its reference fields filled with blank children.</summary>
        public static GameObject Create(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.m_ActiveSelf = false;
            foreach (Type t in components) go.AddComponent(t);
            Fill(go, 0);
            go.SetActive(true);
            return go;
        }

        internal static GameObject FromPrefabText(string name, string text)
        {
            GameObject root = new GameObject(name, true);
            bool first = true;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                GameObject target = root;
                string types = line;
                int colon = line.IndexOf(':');
                if (!first || colon >= 0)
                {
                    if (colon < 0) continue;
                    target = Child(root, line.Substring(0, colon).Trim());
                    types = line.Substring(colon + 1);
                }
                first = false;
                foreach (string typeName in types.Split(','))
                {
                    if (typeName.Trim().Length == 0) continue;
                    Type t = ResolveType(typeName.Trim());
                    if (t == null) Debug.LogWarning("Placeholder prefab " + name + ": unknown script " + typeName.Trim());
                    else target.AddComponent(t);
                }
            }
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) Fill(t.gameObject, 0);
            return root;
        }

        static GameObject Child(GameObject root, string path)
        {
            GameObject current = root;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = current.transform.Find(part);
                current = found != null ? found.gameObject : NewChild(current, part);
            }
            return current;
        }

        static GameObject NewChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, parent.m_IsAsset);
            child.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(child.transform);
            child.layer = parent.layer;
            return child;
        }

        internal static Type ResolveType(string name) { return ResolveType(name, typeof(Component)); }

        internal static Type ResolveType(string name, Type baseType)
        {
            Type bySimpleName = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null) return t;
                if (bySimpleName != null) continue;
                try
                {
                    foreach (Type candidate in a.GetTypes())
                    {
                        if (candidate.Name == name && baseType.IsAssignableFrom(candidate)) { bySimpleName = candidate; break; }
                    }
                }
                catch (ReflectionTypeLoadException)
                {
                }
            }
            return bySimpleName;
        }

        static void Fill(GameObject go, int depth)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.GetType().Assembly != typeof(Object).Assembly) FillFields(c, c.GetType(), go, depth);
            }
        }

        static void FillFields(object target, Type type, GameObject owner, int depth)
        {
            foreach (FieldInfo f in Cloner.Fields(type))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                object value = f.GetValue(target);
                object filled = FillValue(value, f.FieldType, owner, f.Name, depth);
                if (!ReferenceEquals(filled, value) || f.FieldType.IsValueType) f.SetValue(target, filled);
            }
        }

        static object FillValue(object value, Type type, GameObject owner, string name, int depth)
        {
            if (type == typeof(string)) return value ?? string.Empty;
            if (type == typeof(GameObject))
            {
                if (Object.IsAlive((Object)value) || depth >= MaxDepth) return value;
                return NewChild(owner, name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (Object.IsAlive((Object)value) || type.IsAbstract || depth >= MaxDepth) return value;
                GameObject child = NewChild(owner, name);
                if (type == typeof(Transform)) return child.transform;
                Component c = child.AddComponent(type);
                Fill(child, depth + 1);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum) return value;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = (Array)value ?? Array.CreateInstance(element, 0);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(FillValue(array.GetValue(i), element, owner, name + i, depth), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return value ?? Activator.CreateInstance(type);
            }
            if (type.Assembly == typeof(Object).Assembly || depth >= MaxDepth || !Cloner.IsSerializableType(type)) return value;
            if (value == null)
            {
                if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return value;
                value = Activator.CreateInstance(type, true);
            }
            FillFields(value, type, owner, depth + 1);
            return value;
        }
    }
}
