// Stand-in for the Unity engine's rendering types (renderers, materials, shaders, textures, meshes,
// cameras, lights, projectors, LOD groups, particles, GL, Gizmos, immediate-mode GUI): there is no
// renderer, so they keep the state the game sets and draw nothing. Cameras do the real projection math.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [NonSerialized] Material[] m_Materials;

        public bool enabled { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public Material sharedMaterial { get; set; }

        // Unity gives each renderer its own copy of the material on first access of .material.
        public Material material
        {
            get
            {
                if (sharedMaterial != null && (m_Materials == null || m_Materials.Length == 0 || m_Materials[0] == null))
                {
                    sharedMaterial = new Material(sharedMaterial);
                    m_Materials = new[] { sharedMaterial };
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Materials = new[] { value }; }
        }

        public Material[] materials
        {
            get { return m_Materials ?? (sharedMaterial == null ? new Material[0] : new[] { material }); }
            set { m_Materials = value; sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// An unknown name still gives a shader here, unlike Unity, which returns null when no
        /// shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        // The legacy form that takes shader source: the source is kept as the shader's name.
        public Material(string contents) { shader = new Shader { name = contents }; }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            foreach (KeyValuePair<string, object> p in source.m_Properties) m_Properties[p.Key] = p.Value;
            name = source.name;
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        /// <summary>
        /// Always reports success; Unity returns false when the pass cannot be used.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Texture
    {
        internal byte[] m_EncodedData;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mip chain are ignored; only the size is kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }

        // Reads the image size from PNG or JPEG data; there are no pixels to decode for a renderer.
        public bool LoadImage(byte[] data)
        {
            // Data that is not PNG or JPEG gives false and leaves the size as it was, where Unity
            // turns the texture into a small placeholder image.
            if (data == null || !ImageInfo.TryReadSize(data, out int w, out int h)) return false;
            width = w;
            height = h;
            m_EncodedData = data;
            return true;
        }

        // Nothing is rendered, so the pixels read from the screen stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Every colour is zero, whatever was loaded, where Unity returns the texture's pixels.
        /// </summary>
        public Color[] GetPixels() { return new Color[width * height]; }
        public void Apply() { }
    }

    internal static class ImageInfo
    {
        public static bool TryReadSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) return false;
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }

        // There are no vertices to measure, so the bounds stay as set.
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        [NonSerialized] Matrix4x4? m_CustomProjection;

        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        // OpenGL-style perspective (or orthographic) projection, unless the game set its own.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_CustomProjection.HasValue) return m_CustomProjection.Value;
                Matrix4x4 m = new Matrix4x4();
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    m.m00 = 1f / w; m.m11 = 1f / h; m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1f;
                }
                else
                {
                    float t = 1f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    m.m00 = t / aspect; m.m11 = t; m.m22 = -(f + n) / (f - n); m.m23 = -2f * f * n / (f - n); m.m32 = -1f;
                }
                return m;
            }
            set { m_CustomProjection = value; }
        }

        public void ResetProjectionMatrix() { m_CustomProjection = null; }
        public void ResetWorldToCameraMatrix() { }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 onNear = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane));
            Vector3 origin = orthographic ? onNear : transform.position;
            return new Ray(origin, orthographic ? transform.forward : onNear - transform.position);
        }

        // The first enabled, active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in StandIn.EngineLoop.FindObjects(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // Half extents of the view at distance 1 (perspective) or the fixed half extents (orthographic).
        void HalfExtents(float distance, out float halfWidth, out float halfHeight)
        {
            halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            halfWidth = halfHeight * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            HalfExtents(Math.Abs(local.z) < 1E-6f ? 1E-6f : local.z, out float hw, out float hh);
            return new Vector3(0.5f + local.x / hw * 0.5f, 0.5f + local.y / hh * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            HalfExtents(position.z, out float hw, out float hh);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Light : Behaviour
    {
    }

    public class Projector : Behaviour
    {
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public class LODGroup : Component
    {
        [NonSerialized] LOD[] m_Lods = new LOD[0];

        public void SetLODS(LOD[] lods) { m_Lods = lods ?? new LOD[0]; }
        public void RecalculateBounds() { }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        /// <summary>
        /// Does nothing, where Unity advances the system by t seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
    }

    public class TerrainData : Object
    {
        public Vector3 size { get; set; }
        public SplatPrototype[] splatPrototypes { get; set; } = new SplatPrototype[0];
        public int alphamapWidth { get; set; } = 512;
        public int alphamapHeight { get; set; } = 512;

        // The splat weights of a block, [y, x, layer]; there is no painted terrain, so the first layer is full.
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            int layers = Math.Max(1, splatPrototypes.Length);
            float[,,] maps = new float[height, width, layers];
            for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) maps[j, i, 0] = 1f;
            return maps;
        }
    }

    public sealed class SplatPrototype
    {
        public Texture2D texture { get; set; }
    }

    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void SetRevertBackfacing(bool revertBackFaces) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public sealed class GUIStyle
    {
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// Never reports a click, unlike Unity, which returns true on the frame the button is
        /// clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// Returns the text unchanged; Unity returns it as edited by the user.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
    }
}
