// Stand-in for the NGUI widget library (the game's modified copy): panels, grids, tables, scroll views,
// centring, the endless-list grid (BetterUIGrid), the root and the camera. Grids and tables lay their
// children out for real; scroll views keep an offset; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public Vector2 clipOffset;

    public Transform cachedTransform { get { return transform; } }

    public void RefreshNow() { }
}

public class UIGrid : MonoBehaviour
{
    public delegate void OnItemEvent(UIGridChildItem item);

    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    /// <summary>Which of the items' SortKeys orders the grid; -1 keeps the hierarchy order (the game's addition).</summary>
    public int sortIndex = -1;

    public OnItemEvent ClickNotify;
    public OnItemEvent DoubleClickNotify;
    public OnItemEvent MouseEnterNotify;
    public OnItemEvent MouseOutNotify;

    // Places the children cell by cell, line after line.
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        }
        if (sortIndex >= 0)
        {
            children.Sort((a, b) => SortKey(a).CompareTo(SortKey(b)));
        }
        for (int i = 0; i < children.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            children[i].localPosition = new Vector3(cell * cellWidth, -line * cellHeight, children[i].localPosition.z);
        }
    }

    int SortKey(Transform t)
    {
        UIGridChildItem item = t.GetComponent<UIGridChildItem>();
        return item != null && item.SortKeys != null && sortIndex < item.SortKeys.Length ? item.SortKeys[sortIndex] : int.MaxValue;
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    void OnListItemClick(UIGridChildItem item) { if (ClickNotify != null) ClickNotify(item); }
    void OnListItemDoubleClick(UIGridChildItem item) { if (DoubleClickNotify != null) DoubleClickNotify(item); }
    void OnListItemMouseEnter(UIGridChildItem item) { if (MouseEnterNotify != null) MouseEnterNotify(item); }
    void OnListItemMouseOut(UIGridChildItem item) { if (MouseOutNotify != null) MouseOutNotify(item); }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;

    // Stacks the active children in rows (and columns), each as tall as its widgets.
    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < children.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
            children[i].localPosition = new Vector3(x + padding.x, y - padding.y, children[i].localPosition.z);
            rowHeight = Math.Max(rowHeight, b.size.y + padding.y * 2f);
            bool endOfRow = columns <= 0 || (i + 1) % columns == 0;
            if (endOfRow)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            else x += b.size.x + padding.x * 2f;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Brings the content back to where it started.
    public void ResetPosition()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = Vector2.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>Whether dragging may scroll any view (the game's addition).</summary>
    public static bool EnableDrag = true;
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    List<Transform> ActiveChildren()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in transform) if (child.gameObject.activeInHierarchy) list.Add(child);
        return list;
    }

    // Centres on the child nearest the panel's view centre.
    public void Recenter()
    {
        List<Transform> children = ActiveChildren();
        if (children.Count == 0) return;
        UIPanel panel = GetComponentInParent<UIPanel>();
        Vector3 centre = panel == null ? Vector3.zero : (Vector3)panel.clipOffset;
        Transform best = children[0];
        foreach (Transform child in children)
        {
            if ((child.localPosition - centre).sqrMagnitude < (best.localPosition - centre).sqrMagnitude) best = child;
        }
        CenterOn(best);
    }

    public void MoveToNext() { Step(1); }
    public void MoveToPrevious() { Step(-1); }

    void Step(int delta)
    {
        List<Transform> children = ActiveChildren();
        if (children.Count == 0) return;
        int index = centeredObject == null ? -1 : children.IndexOf(centeredObject.transform);
        int next = Mathf.Clamp(index + delta, 0, children.Count - 1);
        CenterOn(children[next]);
    }

    void CenterOn(Transform target)
    {
        UIPanel panel = GetComponentInParent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(target.localPosition.x, target.localPosition.y);
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
}

/// <summary>
/// The game's recycling grid for endless lists: a fixed set of children is laid out along one axis,
/// and as the panel scrolls, children that leave the view are moved to the other end and handed a new
/// real index through onInitializeItem. Equal min and max indices leave the range unbounded.
/// </summary>
public class BetterUIGrid : UIWrapContent
{
    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public bool Horizontal;
    public bool EnableMove = true;
    public bool FirstTime;
    public OnInitializeItem onInitializeItem;

    public UIScrollView Scroll { get; private set; }
    public UIPanel Panel { get; private set; }
    public List<Transform> Children { get; } = new List<Transform>();

    public void Init()
    {
        Scroll = GetComponentInParent<UIScrollView>();
        Panel = GetComponentInParent<UIPanel>();
        Children.Clear();
        foreach (Transform child in transform) Children.Add(child);
    }

    // Lays the children out in order from the origin along the grid's axis.
    public void SortBasedOnScrollMovement()
    {
        Init();
        for (int i = 0; i < Children.Count; i++)
        {
            Children[i].localPosition = Horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
    }

    float Along(Vector3 v) { return Horizontal ? v.x : v.y; }

    public void WrapContent()
    {
        if (Children.Count == 0 || itemSize == 0) return;
        float span = itemSize * Children.Count;
        float extents = span * 0.5f;
        float centre = Panel == null ? 0f : (Horizontal ? Panel.clipOffset.x : Panel.clipOffset.y) + (Horizontal ? extents - itemSize * 0.5f : -(extents - itemSize * 0.5f));
        bool bounded = minIndex != maxIndex;
        for (int i = 0; i < Children.Count; i++)
        {
            Transform child = Children[i];
            Vector3 pos = child.localPosition;
            float distance = Along(pos) - centre;
            bool moved = false;
            if (EnableMove && distance < -extents) { Shift(ref pos, span); moved = true; }
            else if (EnableMove && distance > extents) { Shift(ref pos, -span); moved = true; }
            int realIndex = Mathf.RoundToInt(Along(pos) / itemSize);
            if (bounded && (realIndex < minIndex || realIndex > maxIndex)) continue;
            child.localPosition = pos;
            if (moved || FirstTime)
            {
                child.gameObject.SetActive(true);
                if (onInitializeItem != null) onInitializeItem(child.gameObject, i, realIndex);
            }
        }
    }

    void Shift(ref Vector3 pos, float amount)
    {
        if (Horizontal) pos.x += amount;
        else pos.y += amount;
    }
}

public class UIRoot : MonoBehaviour
{
    public static float GetPixelSizeAdjustment(GameObject go) { return 1f; }
}

public class UICamera : MonoBehaviour
{
    public static readonly BetterList<UICamera> list = new BetterList<UICamera>();

    /// <summary>The object that has the input focus (what a click selects).</summary>
    public static GameObject selectedObject;

    /// <summary>Whether the pointer is over a widget; the host or a test sets it.</summary>
    public static bool mouseOverGui;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
