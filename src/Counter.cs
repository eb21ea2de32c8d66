/*
 * Keeps a running integer total and calls NotifyCounter delegates when it changes. Change
 * listeners fire on every AddCount, and threshold listeners fire whenever the total is at or above
 * the count they were registered under. A listener that returns true is finished: it is collected
 * in mToDel and removed after the loop over its list ends. One that returns false stays and fires
 * again on the next AddCount. mToDel is static, so every Counter shares it, and it is emptied
 * after each removal pass.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 计数器
/// 可以注册计数改变触发器，注册 数量=n 得触发器
/// </summary>
public class Counter
{
    public int mCounterId = 0;
    private int mCountValue = 0;
    /// <summary>
    /// Threshold listeners keyed by the count they wait for. A key may hold the same delegate more
    /// than once, since Regist does not check for duplicates.
    /// </summary>
    private Dictionary<int, List<NotifyCounter>> mDic = new Dictionary<int, List<NotifyCounter>>();
    private List<NotifyCounter> mChangeList = new List<NotifyCounter>();
    static List<NotifyCounter> mToDel = new List<NotifyCounter>();

    public Counter()
    {
        mCounterId = 0;
        mCountValue = 0;
    }

    public int CountValue
    {
        get
        {
            return mCountValue;
        }
    }

    public void RegistChange(NotifyCounter notify)
    {
        if (!mChangeList.Contains(notify))
        {
            mChangeList.Add(notify);
        }

    }

    public void UnRegistChange(NotifyCounter notify)
    {
        bool re = mChangeList.Remove(notify);
    }

    public void Regist(int count, NotifyCounter notify)
    {
        if (mDic.ContainsKey(count))
        {
            mDic[count].Add(notify);
        }
        else
        {
            List<NotifyCounter> list = new List<NotifyCounter>();
            list.Add(notify);
            mDic.Add(count, list);
        }
    }

    /// <summary>
    /// The key is dropped once its list is emptied here. Lists emptied inside AddCount stay in the
    /// dictionary as empty entries, which the Count &gt; 0 check there skips.
    /// </summary>
    public void UnRegist(int count, NotifyCounter notify)
    {
        if (mDic.ContainsKey(count))
        {
            bool re = mDic[count].Remove(notify);
            if (re)
            {
                if (mDic[count].Count == 0)
                {
                    re = mDic.Remove(count);
                }
            }
        }
    }

    /// <summary>
    /// Example: with n registered under 3, AddCount(2) from 0 gives 2 and n does not fire. A later
    /// AddCount(2) gives 4, so n fires, and if it returns true it is removed. Change listeners
    /// always run before any threshold listener.
    /// </summary>
    public void AddCount(int value)
    {
        mCountValue += value;
        foreach (NotifyCounter notify in mChangeList)
        {
            if (notify())
            {
                mToDel.Add(notify);
            }
        }
        if (mToDel.Count > 0)
        {
            foreach (NotifyCounter notify in mToDel)
            {
                bool re = mChangeList.Remove(notify);
            }
            mToDel.Clear();
        }

        // Every key at or below the current total fires, not only the key just reached.
        foreach (int count in mDic.Keys)
        {
            if (mCountValue >= count)
            {
                if (mDic[count].Count > 0)
                {
                    foreach (NotifyCounter notify in mDic[count])
                    {
                        if (notify())
                        {
                            mToDel.Add(notify);
                        }
                    }
                    if (mToDel.Count > 0)
                    {
                        foreach (NotifyCounter notify in mToDel)
                        {
                            bool re = mDic[count].Remove(notify);
                        }
                        mToDel.Clear();
                    }
                }
            }
        }

    }
}
