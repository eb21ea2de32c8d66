// Stand-in for the Unity engine's assets and their loading (TextAsset, Font, Resources, AssetBundle, WWW).
// Resources.Load reads <data root>/Resources; an asset bundle is a folder under the data root whose files
// are its assets; WWW reads file:// URLs and fetches http:// URLs from loopback hosts only. A file becomes an
// asset by its extension: text (TextAsset), image (Texture2D), sound (AudioClip), .prefab (a placeholder
// prefab, see StandIn/Placeholders.cs) or .asset (a ScriptableObject, see StandIn/AssetFiles.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];

        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return AssetFiles.DecodeText(m_Bytes); } }
        public override string ToString() { return text; }
    }

    public sealed class Font : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (s_Loaded.TryGetValue(key, out Object cached) && Object.IsAlive(cached)) return cached;
            string folder = Path.Combine(EngineLoop.DataRoot, "Resources");
            Object asset = AssetFiles.Load(folder, path, systemTypeInstance);
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        /// <summary>
        /// Nothing is unloaded here and the operation is already done when returned, whereas Unity
        /// frees assets that nothing references and finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>(EngineLoop.FindObjects(type, true));
            foreach (Object o in s_Loaded.Values)
            {
                if (type.IsInstanceOfType(o) && !found.Contains(o)) found.Add(o);
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    public sealed class AssetBundle : Object
    {
        readonly string m_Root;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        AssetBundle(string root)
        {
            m_Root = root;
            name = Path.GetFileName(root);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(Path.GetFullPath(path));
        }

        public bool Contains(string name) { return AssetFiles.Exists(m_Root, name); }

        public Object LoadAsset(string name, Type type)
        {
            if (m_Destroyed || name == null) return null;
            string key = name + "|" + type.FullName;
            if (m_Loaded.TryGetValue(key, out Object cached)) return cached;
            Object asset = AssetFiles.Load(m_Root, name, type);
            if (asset != null) m_Loaded[key] = asset;
            return asset;
        }

        /// <summary>
        /// The asset is loaded at once and the request is complete before it is returned, unlike
        /// Unity, where the request usually finishes on a later frame.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.asset = LoadAsset(name, type);
            request.Complete();
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Loaded.Values) o.m_Destroyed = true;
            }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient s_Http = new HttpClient();

        readonly Task m_Task;
        byte[] m_Bytes;
        string m_Error;
        string m_BundlePath;
        AssetBundle m_AssetBundle;
        volatile bool m_Done;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) ReadFile(uri.LocalPath);
                else if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    if (!uri.IsLoopback) Fail("Cannot resolve destination host (the stand-in only serves loopback hosts)");
                    else m_Task = Fetch(uri);
                }
                else Fail("Unsupported URL: " + url);
            }
            catch (UriFormatException)
            {
                Fail("Malformed URL: " + url);
            }
        }

        void Fail(string error)
        {
            m_Error = error;
            m_Done = true;
        }

        void ReadFile(string path)
        {
            if (Directory.Exists(path)) m_BundlePath = path;
            else if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
            else m_Error = "Couldn't open file " + path;
            m_Done = true;
        }

        async Task Fetch(Uri uri)
        {
            try
            {
                using (HttpResponseMessage response = await s_Http.GetAsync(uri).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode) m_Bytes = body;
                    else m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        public string url { get; }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress jumps straight from 0 to 1 here, whereas Unity reports partial progress while a
        /// download runs.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public int size { get { return bytes.Length; } }
        public string text { get { return AssetFiles.DecodeText(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_Done && m_BundlePath != null) m_AssetBundle = AssetBundle.LoadFromFile(m_BundlePath);
                return m_AssetBundle;
            }
        }

        /// <summary>
        /// Only the byte buffer is dropped here: an http fetch still running carries on, whereas
        /// Unity's Dispose aborts the download.
        /// </summary>
        public void Dispose()
        {
            m_Bytes = null;
        }
    }
}
