/*
 * Keeps its own copy of four fields from an SPlayerInfoUseStateNode, filled when constructed and
 * refreshed later through Copy.
 */
using UnityEngine;

public class UseStateData
{
    public uint mUseId;
    public uint mUseAll;
    public ushort mUseDay;
    public uint mUseLast;

    public UseStateData(SPlayerInfoUseStateNode node)
    {
        Copy(node);
    }

    /// <summary>
    /// Overwrites all four fields, so each call replaces the earlier values.
    /// </summary>
    public void Copy(SPlayerInfoUseStateNode node)
    {
        mUseId = node.mUseId;
        mUseDay = node.mUseDay;
        mUseAll = node.mUseAll;
        mUseLast = node.mUseLast;
    }
}
