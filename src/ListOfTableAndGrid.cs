/*
 * Keeps a keyed set of GameObjects cloned from ItemPrefab under ItemsParent, and reuses hidden
 * clones from a pool of at most CacheSize entries. AddItem takes a pooled clone or makes a new
 * one, names it after its key and registers it. RemoveItem and RemoveAll return clones to the
 * pool, or destroy them once the pool is full. Every change ends in Reposition, which re-lays out
 * ItemsParent with whatever layout components it carries. Init should run first to fill the pool;
 * with CacheSize 0 every removal destroys its item.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ListOfTableAndGrid : MonoBehaviour, ObNPMemberBase
{
    public UIPanel RootPanel;

    public GameObject ItemsParent;

    public GameObject ItemPrefab;

    public int CacheSize = 0;
    private List<GameObject> mControlCache = new List<GameObject>();
    private Dictionary<Int64, GameObject> mListItemDic = new Dictionary<Int64, GameObject>();

    public Dictionary<Int64, GameObject> ListItemDic
    {
        get {return mListItemDic; }
    }

    /// <summary>
    /// UIDragScrollView.EnableDrag is read through the type name, so it is static: setting it here
    /// affects every drag view that reads it, not only this list.
    /// </summary>
    public bool EnableScroll
    {
        get { return UIDragScrollView.EnableDrag; }
        set { UIDragScrollView.EnableDrag = value; }
    }

    public void Init()
    {
        // Prefills the pool with CacheSize clones, each deactivated and unparented, so later adds
        // can skip Instantiate.
        for(int i = 0; i < CacheSize; i+= 1)
        {
            GameObject item = CreateItem();
            if (item != null)
            {
                item.SetActive(false);
                item.transform.parent = null;
            }
            mControlCache.Add(item);
        }
    }

    public void RemoveAll()
    {
        // Only the dictionary's values are visited here; the dictionary itself is cleared after
        // the loop ends, so it is not changed while being enumerated.
        foreach (var item in mListItemDic.Values)
        {
            PutBackItem(item);
        }

        mListItemDic.Clear();
        Reposition();
    }


    public void RemoveItem(Int64 key)
    {
        // An unknown key is ignored, but the layout is still refreshed.
        if (mListItemDic.ContainsKey(key))
        {



            PutBackItem(mListItemDic[key]);
            mListItemDic.Remove(key);

        }

        Reposition();
    }

    public GameObject AddItem(Int64 key)
    {
        // The log does not stop the call; Dictionary.Add below then throws ArgumentException for
        // the duplicate key.
        if (mListItemDic.ContainsKey(key))
        {
            Debug.LogError("List already exist key=" + (key));
        }

        GameObject item = GetOutItem();

        // Each item is named after its key, which is the name ChildCompare parses.
        item.name = key.ToString();

        mListItemDic.Add(key, item);
        Reposition();
        return item;
    }

    public bool ContainsKey(Int64 key)
    {
        if (mListItemDic.ContainsKey(key))
        {
            return true;
        }

        return false;
    }

    private GameObject GetOutItem()
    {
        GameObject item = null;

        if (mControlCache.Count > 0)
        {
            // Pool entries are taken from the front, so the oldest returned item is reused first.
            item = mControlCache[0];
            mControlCache.RemoveAt(0);

            EngineUtil.ChangeLayer(item, RootPanel.gameObject.layer);

            Vector3 localPosition = Vector3.zero;
            // Pooled items are unparented, so their world rotation equals their own rotation; it
            // is kept as the local rotation after re-parenting, while position resets to zero and
            // scale to one.
            Quaternion localRot = item.transform.rotation;
            Vector3 localScale = Vector3.one;

            item.transform.parent = ItemsParent.transform;
            item.transform.localPosition = localPosition;
            item.transform.localRotation = localRot;
            item.transform.localScale = localScale;
            item.SetActive(true);
        }
        else
        {
            item = CreateItem();
        }


        return item;
    }
    private GameObject CreateItem()
    {
        GameObject item = GameObject.Instantiate(ItemPrefab);

        if (item == null)
        {
            return null;
        }

        EngineUtil.ChangeLayer(item, RootPanel.gameObject.layer);

        Vector3 localPosition = Vector3.zero;
        Quaternion localRot = item.transform.rotation;
        Vector3 localScale = Vector3.one;

        item.transform.parent = ItemsParent.transform;
        item.transform.localPosition = localPosition;
        item.transform.localRotation = localRot;
        item.transform.localScale = localScale;

        return item;
    }

    public void Reposition()
    {

        // Each layout component found on ItemsParent runs in turn (grid, table, ChatGrid, then
        // recentring), and the panel is redrawn at once, so the new layout shows in the same
        // frame.
        UIGrid grid = ItemsParent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }


        UITable table = ItemsParent.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
        ChatGrid ChatGrid = ItemsParent.GetComponent<ChatGrid>();
        if (ChatGrid != null)
        {
            ChatGrid.Reposition();
        }
        UICenterOnChild Center = ItemsParent.GetComponent<UICenterOnChild>();
        if (Center != null)
        {
            Center.Recenter();
        }
        RootPanel.RefreshNow();
    }

    private void PutBackItem(GameObject item)
    {
        // When the pool holds fewer than CacheSize items, the item is hidden, unparented and
        // stored once. Otherwise it is destroyed right away.
        if (mControlCache.Count < CacheSize)
        {
            item.SetActive(false);
            item.transform.parent = null;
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

    bool existInControlCache(GameObject item)
    {
        foreach (var v in mControlCache)
        {
            if (v == item)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Orders items by the integer CastUtil.ParseInt reads from their names, which AddItem sets
    /// from the keys.
    /// </summary>
    private sealed class ChildCompare : IComparer<GameObject>
    {
        public int Compare(GameObject x, GameObject y)
        {
            if (CastUtil.ParseInt(x.name) > CastUtil.ParseInt(y.name))
            {
                return 1;
            }
            return -1;
        }
    }

}
