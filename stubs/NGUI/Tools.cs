// Stand-in for the NGUI widget library (the game's modified copy): tweens, NGUITools, NGUIText, NGUIMath,
// BetterList, ByteReader (UTF-8 text read line by line) and Localization. Localization loads real dictionaries: a language file is text with one
// "key = value" line per entry ("\n" in a value is a line break, lines starting with // are comments);
// the language loaded last is the current one, and a missing key shows as itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;

    [NonSerialized] float mElapsed;

    public float tweenFactor { get; private set; }

    public void ResetToBeginning()
    {
        mElapsed = 0f;
        tweenFactor = 0f;
        OnUpdate(0f);
    }

    /// <summary>
    /// Every tween here plays once, linearly, on scaled frame time, then disables itself; NGUI's
    /// UITweener can also loop or ping-pong, shape the factor with its animation curve and ignore
    /// the time scale.
    /// </summary>
    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01((mElapsed - delay) / duration) : 1f;
        tweenFactor = t;
        OnUpdate(t);
        if (t >= 1f) enabled = false;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenFOV : UITweener
{
    public float from = 45f;
    public float to = 45f;

    protected override void OnUpdate(float factor)
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) cam.fieldOfView = Mathf.Lerp(from, to, factor);
    }
}

public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }
    public T this[int i] { get { return mList[i]; } set { mList[i] = value; } }
    public void Add(T item) { mList.Add(item); }
    public bool Remove(T item) { return mList.Remove(item); }
}

public class ByteReader
{
    readonly string[] mLines;
    int mNext;

    public ByteReader(byte[] bytes)
    {
        string text = bytes == null ? string.Empty : new System.Text.UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        mLines = text.Length == 0 ? new string[0] : text.Replace("\r\n", "\n").Split('\n');
    }

    /// <summary>The next line without its line break, or null at the end.</summary>
    public string ReadLine()
    {
        return mNext < mLines.Length ? mLines[mNext++] : null;
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    /// <summary>
    /// Fixed at true here; NGUI reports false on its web-player platforms.
    /// </summary>
    public static bool fileAccess { get { return true; } }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    // Saved bytes live in PlayerPrefs under their file name.
    public static bool Save(string fileName, byte[] bytes)
    {
        // NGUI writes the bytes to a file under Application.persistentDataPath and deletes that
        // file when bytes is null; here null is stored as an empty entry instead.
        PlayerPrefs.SetString("NGUITools:" + fileName, Convert.ToBase64String(bytes ?? new byte[0]));
        return true;
    }

    public static byte[] Load(string fileName)
    {
        string data = PlayerPrefs.GetString("NGUITools:" + fileName, null);
        return data == null ? null : Convert.FromBase64String(data);
    }
}

public static class NGUIText
{
    public enum SymbolStyle
    {
        None,
        Normal,
        Uncolored
    }

    public static int fontSize = 16;
    public static int finalSize;
    public static Font dynamicFont;
    public static int regionWidth = 1000000;
    public static int regionHeight = 1000000;
    public static int maxLines;
}

public static class NGUIMath
{
    // The box around every active widget under root, in root's local space.
    public static Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        bool any = false;
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
        Matrix4x4 toRoot = root.worldToLocalMatrix;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
        {
            Vector2 po = w.pivotOffset;
            float x0 = -po.x * w.width, y0 = -po.y * w.height;
            for (int c = 0; c < 4; c++)
            {
                Vector3 local = new Vector3(x0 + ((c & 1) == 0 ? 0f : w.width), y0 + ((c & 2) == 0 ? 0f : w.height), 0f);
                Vector3 p = toRoot.MultiplyPoint3x4(w.transform.TransformPoint(local));
                if (!any) { bounds = new Bounds(p, Vector3.zero); any = true; }
                else bounds.Encapsulate(p);
            }
        }
        return bounds;
    }
}

public static class Localization
{
    static Dictionary<string, string> sDictionary = new Dictionary<string, string>();

    public static bool localizationHasBeenSet;

    public static string language { get; private set; }

    public static void Load(TextAsset asset)
    {
        if (asset == null) return;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            int eq = line.IndexOf('=');
            if (line.TrimStart().StartsWith("//") || eq <= 0) continue;
            dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        sDictionary = dict;
        language = asset.name;
        localizationHasBeenSet = true;
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (go.transform.parent == null) go.BroadcastMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
        }
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        return sDictionary.TryGetValue(key, out string value) ? value : key;
    }
}
