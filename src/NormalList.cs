/*
 * Manages a keyed list of UIGridChildItem rows in a UIGrid, with a pool of hidden rows, single
 * selection, and key-based event callbacks. Init points the grid's click, double-click and hover
 * delegates at handlers here; each handler finds the key of the row that fired and calls the
 * matching public notify delegate. Every created row gets a unique SeqIndex from a counter, and
 * pooling, neighbour selection and key lookups all compare by that number. Adds and removes end in
 * Refresh, which re-lays out the grid, recentres it and redraws the panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NormalList : MonoBehaviour
{

    public UIPanel RootPanel;

    public UIGrid Grid;

    public int CacheSize = 0;

    public GameObject mItemPrefab;

    public delegate void OnListSelectChange(Int64 key);
    public delegate void OnListClick(Int64 key);
    public delegate void OnListDoubleClick(Int64 key);
    public delegate void OnListMouseEnter(Int64 key);
    public delegate void OnListMouseOut(Int64 key);

    public OnListSelectChange ChangeNotify = null;
    public OnListClick ClickNotify = null;
    public OnListDoubleClick DoubleClickNotify = null;
    public OnListMouseEnter MouseEnterNotify = null;
    public OnListMouseOut MouseOutNotify = null;

    /// <summary>
    /// The row most recently passed to SelectItem. It is cleared when that row is removed and when
    /// the list is emptied.
    /// </summary>
    private UIGridChildItem mLastSelectGridItem = null;

    private List<UIGridChildItem> mControlCache = new List<UIGridChildItem>();
    private Dictionary<Int64, UIGridChildItem> mListItemDic = new Dictionary<Int64, UIGridChildItem>();

    /// <summary>
    /// Key 0 stands for "no selection" here, so a real key of 0 looks the same as no selection.
    /// </summary>
    private Int64 mSelectedKey = 0;
    /// <summary>
    /// Only ever increments, so each row this list instantiates keeps a distinct SeqIndex for its
    /// lifetime, including while it is pooled.
    /// </summary>
    private int mSequeceIndex = 0;

    public int SortIndex
    {
        set { Grid.sortIndex = value; }
        get { return Grid.sortIndex; }
    }

    public Dictionary<Int64, UIGridChildItem> ListItemDic
    {
        get { return mListItemDic; }
    }

    /// <summary>
    /// Toggles the UIScrollView on RootPanel's object. With no such component the setter does
    /// nothing and the getter reports true.
    /// </summary>
    public bool EnableScroll
    {
        set
        {
            UIScrollView scollView = RootPanel.gameObject.GetComponent<UIScrollView>();
            if (scollView != null)
            {
                scollView.enabled = value;
            }
        }
        get
        {

            UIScrollView scollView = RootPanel.gameObject.GetComponent<UIScrollView>();
            if (scollView != null)
            {
                return scollView.enabled;
            }
            return true;
        }
    }

    public void Init()
    {
        Grid.ClickNotify = OnClick;
        Grid.DoubleClickNotify = OnDoubleClick;
        Grid.MouseEnterNotify = OnMouseEnter;
        Grid.MouseOutNotify = OnMouseOut;

        for (int i = 0; i < CacheSize; i += 1)
        {
            mControlCache.Add(CreateItem());
        }
    }

    public void RemoveAll()
    {
        foreach (var item in mListItemDic.Values)
        {
            PutBackItem(item);
        }
        // Sorting the pool by SeqIndex makes GetOutItem reuse the lowest-numbered rows first, so a
        // refill takes rows back in creation order.
        mControlCache.Sort(new ChildCompare());

        mLastSelectGridItem = null;
        mListItemDic.Clear();
        mSelectedKey = 0;
        // Listeners get ChangeNotify(0) after a clear, even if nothing was selected before.
        if (ChangeNotify != null)
        {
            ChangeNotify(mSelectedKey);
        }

        Refresh();
    }

    public int Count
    {
        get
        {
            if (mListItemDic != null)
            {
                return mListItemDic.Count;
            }
            return 0;
        }
    }

    public void RemoveItem(Int64 key)
    {
        if (mListItemDic.ContainsKey(key))
        {
            // When the row being removed is checked, selection moves to the row whose SeqIndex is
            // one higher, or else one lower. For example, removing checked row 4 selects row 5 if
            // it is listed, otherwise row 3; if neither is listed, the selection becomes 0 and
            // ChangeNotify reports it. These are SeqIndex neighbours, not necessarily rows that
            // sit next to each other on screen.
            if (mListItemDic[key].Checkbox != null)
            {
                if (mListItemDic[key].Checkbox.value == true)
                {
                    int SeqIndex = mListItemDic[key].SeqIndex;

                    UIGridChildItem item = GetItemBySeqIndex(SeqIndex + 1);
                    if (item == null)
                    {
                        item = GetItemBySeqIndex(SeqIndex - 1);
                    }

                    if (item != null)
                    {
                        SelectItem(item);
                    }
                    else
                    {
                        mSelectedKey = 0;
                        if (ChangeNotify != null)
                        {
                            ChangeNotify(mSelectedKey);
                        }
                    }
                }
            }

            // This check runs after any neighbour selection, so it only clears the reference when
            // the removed row is still the remembered one.
            if (mLastSelectGridItem == mListItemDic[key])
            {
                mLastSelectGridItem = null;
            }
            PutBackItem(mListItemDic[key]);
            mListItemDic.Remove(key);

        }
        Refresh();
    }

    public UIGridChildItem AddItem(Int64 key)
    {
        if (mListItemDic.ContainsKey(key))
        {
            Debug.LogError("List already exist key=" + key);
        }

        UIGridChildItem item = GetOutItem();
        // The row stays inactive until the caller activates it; AddItemAndActive is the variant
        // that shows it at once.
        item.gameObject.SetActive(false);
        mListItemDic.Add(key, item);
        Refresh();
        return item;
    }
    public UIGridChildItem AddItemAndActive(Int64 key)
    {
        if (mListItemDic.ContainsKey(key))
        {
            Debug.LogError("List already exist key=" + key);
        }

        UIGridChildItem item = GetOutItem();
        item.gameObject.SetActive(true);
        mListItemDic.Add(key, item);
        Refresh();
        return item;
    }
    /// <summary>
    /// Only re-runs Refresh, so the order comes from the grid's own Reposition.
    /// </summary>
    public void Sort()
    {
        Refresh();
    }

    /// <summary>
    /// The index is a SeqIndex, not a position in the grid.
    /// </summary>
    public void SetSelect(int index)
    {
        UIGridChildItem item = GetItemBySeqIndex(index);
        if (item != null)
        {
            SelectItem(item);
        }
    }

    public void SetSelectByKey(Int64 key)
    {
        UIGridChildItem item = GetItemByKey(key);
        if (item != null)
        {
            SelectItem(item);
        }
    }

    private void PutBackItem(UIGridChildItem item)
    {
        // Pooled rows are deactivated and unchecked but stay parented under Grid, so GetOutItem
        // does not re-parent them. When the pool is full, the row is destroyed instead.
        if (mControlCache.Count < CacheSize)
        {
            item.gameObject.SetActive(false);
            item.gameObject.SetActive(false);
            if (item.Checkbox != null)
            {
                item.Checkbox.optionCanBeNone = false;
                item.Checkbox.value = false;
            }

            if (!existInControlCache(item))
            {
                mControlCache.Add(item);
            }
        }
        else
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
    }

    /// <summary>
    /// Compares by SeqIndex rather than by reference. This relies on SeqIndex being unique per row.
    /// </summary>
    private bool existInControlCache(UIGridChildItem item)
    {
        foreach (var v in mControlCache)
        {
            if (v.SeqIndex == item.SeqIndex)
            {
                return true;
            }
        }

        return false;
    }

    private sealed class ChildCompare : IComparer<UIGridChildItem>
    {
        public int Compare(UIGridChildItem x, UIGridChildItem y)
        {
            return x.SeqIndex.CompareTo(y.SeqIndex);
        }
    }

    private UIGridChildItem GetOutItem()
    {
        UIGridChildItem item = null;

        if (mControlCache.Count > 0)
        {
            item = mControlCache[0];
            mControlCache.RemoveAt(0);

        }
        else
        {
            item = CreateItem();
        }

        // CreateItem can return null, so the reset is guarded.
        if (item != null)
        {
            item.Visible = false;
            if (item.Checkbox != null)
            {
                item.Checkbox.optionCanBeNone = false;
            }
        }

        return item;
    }

    private UIGridChildItem CreateItem()
    {
        GameObject item = GameObject.Instantiate(mItemPrefab);

        if (item == null)
        {
            Debug.LogError("Unity UIList Wrong");
            return null;
        }
        EngineUtil.ChangeLayer(item, RootPanel.gameObject.layer);

        // The clone's world position, rotation and scale, taken before it is parented, are
        // reapplied as local values under Grid, so each row keeps the prefab's own transform
        // values relative to the grid.
        Vector3 pos = item.transform.position;
        Quaternion rot = item.transform.rotation;
        Vector3 localScale = item.transform.localScale;

        UIGridChildItem temp = item.GetComponent<UIGridChildItem>();

        if (temp == null)
        {
            Debug.LogError("UIGridChildItem not in prefab root");
            return null;
        }
        // The counter advances only for clones that carry UIGridChildItem on their root.
        temp.SeqIndex = mSequeceIndex++;
        temp.gameObject.SetActive(false);
        if (temp.Checkbox != null)
        {
            temp.Checkbox.optionCanBeNone = false;
        }

        item.transform.parent = Grid.transform;
        item.transform.localPosition = pos;
        item.transform.localRotation = rot;
        item.transform.localScale = localScale;

        return temp;
    }

    private void Refresh()
    {
        Grid.Reposition();

        // Recentring runs after Reposition so it uses the new child positions; RefreshNow then
        // redraws the panel in the same frame.
        UICenterOnChild Center = Grid.GetComponent<UICenterOnChild>();
        if (Center != null)
        {
            Center.Recenter();
        }

        RootPanel.RefreshNow();
    }

    /// <summary>
    /// Same steps as Refresh, except the centre moves one child back instead of recentring.
    /// MoveToNext below moves it one forward.
    /// </summary>
    public void MoveToPrevious()
    {
        Grid.Reposition();

        UICenterOnChild Center = Grid.GetComponent<UICenterOnChild>();
        if (Center != null)
        {
            Center.MoveToPrevious();
        }

        RootPanel.RefreshNow();
    }

    public void MoveToNext()
    {
        Grid.Reposition();

        UICenterOnChild Center = Grid.GetComponent<UICenterOnChild>();
        if (Center != null)
        {
            Center.MoveToNext();
        }

        RootPanel.RefreshNow();
    }

    /// <summary>
    /// Maps the remembered row back to its key by matching SeqIndex. It returns 0 when nothing is
    /// selected or the row is no longer listed.
    /// </summary>
    public Int64 GetListSelectItemId()
    {
        if (mLastSelectGridItem == null)
        {
            return 0;
        }


        foreach (var v in mListItemDic)
        {
            if (v.Value.SeqIndex == mLastSelectGridItem.SeqIndex)
            {
                return v.Key;
            }
        }

        return 0;
    }

    private void OnListCheckboxChagne()
    {
        Int64 id = GetListSelectItemId();

        // ChangeNotify below fires even when the key is unchanged.
        if (!(mSelectedKey == id))
        {
            mSelectedKey = id;
        }

        if (ChangeNotify != null)
        {
            ChangeNotify(mSelectedKey);
        }
    }

    /// <summary>
    /// This and the three handlers below find the key by scanning the dictionary for the same row
    /// reference, so each event costs time linear in the list size. Nothing is scanned unless the
    /// matching delegate is set.
    /// </summary>
    private void OnMouseEnter(UIGridChildItem item)
    {
        if (MouseEnterNotify != null)
        {
            foreach (var v in mListItemDic)
            {
                if (v.Value == item)
                {
                    MouseEnterNotify(v.Key);
                    break;
                }
            }
        }
    }

    private void OnMouseOut(UIGridChildItem item)
    {
        if (MouseOutNotify != null)
        {
            foreach (var v in mListItemDic)
            {
                if (v.Value == item)
                {
                    MouseOutNotify(v.Key);
                    break;
                }
            }
        }
    }

    private void OnDoubleClick(UIGridChildItem item)
    {
        if (DoubleClickNotify != null)
        {
            foreach (var v in mListItemDic)
            {
                if (v.Value == item)
                {
                    DoubleClickNotify(v.Key);
                    break;
                }
            }
        }
    }

    private void OnClick(UIGridChildItem item)
    {
        if (ClickNotify != null)
        {
            foreach (var v in mListItemDic)
            {
                if (v.Value == item)
                {
                    ClickNotify(v.Key);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Linear search over the listed rows. It returns null when no listed row has that SeqIndex.
    /// </summary>
    public UIGridChildItem GetItemBySeqIndex(int index)
    {
        foreach (var v in mListItemDic.Values)
        {
            if (v.SeqIndex == index)
            {
                return v;
            }
        }

        return null;
    }

    public UIGridChildItem GetItemByKey(Int64 key)
    {
        if (mListItemDic.ContainsKey(key))
        {
            return mListItemDic[key];
        }

        return null;
    }

    void SelectItem(UIGridChildItem item)
    {
        // Only the previous row is unchecked; the new row's checkbox is not set here. The change
        // is reported through ClickNotify, and mSelectedKey and ChangeNotify are left untouched.
        if (mLastSelectGridItem != null)
        {
            if (mLastSelectGridItem.Checkbox != null)
            {
                mLastSelectGridItem.Checkbox.value = false;
            }
        }

        mLastSelectGridItem = item;

        if (ClickNotify != null)
        {
            ClickNotify(getKeyByIndex(item.SeqIndex));
        }
    }

    /// <summary>
    /// Returns 0 when no listed row has that SeqIndex, which matches the "no selection" key.
    /// </summary>
    Int64 getKeyByIndex(int seqIndex)
    {
        foreach (var v in mListItemDic.Keys)
        {
            if (mListItemDic[v].SeqIndex == seqIndex)
            {
                return v;
            }
        }

        return 0;
    }


}
