/*
 * UIEffectData is a lazily built singleton. It looks up an effect asset path by id in a CSV table,
 * downloads the asset, and instantiates it under a given GameObject. WeekNoEndRankData is an
 * endless-list row for a weekly ranking, built from a week rank node or from default values.
 */
using UnityEngine;
using System;
using Gameplay;

public class UIEffectData : ObNPMemberBase
{ 
    private static UIEffectData instance=null;
  
    private string meshPath;
    private string effectPath;
    private GameObject parentObject;

    /* 单件运行，不必导出 */
    //注:此处为单件入口，如需单件调用统一调用此接口 
    /*-------------------------------------------
	*功能：
	*	默认实例。
    ---------------------------------------------*/
    public static UIEffectData Instance
    {
        
        get
        {
            if (instance == null)
            {
                // Construction loads nothing; CreateEffect reads the table on each call.
                instance = new UIEffectData();
            }
            return instance;
        }
    }
       

    /// <summary>
    /// 读取Effect路径数据
    /// </summary>
    public string LoadCharMeshData(int id)
    {
        CSVTable table = CSVTableBundle.Load(StringTable.Get(2857));

        // Reads one column of the row at id.
        meshPath = table[id][StringTable.Get(2874)];

        return meshPath;
    }


    /// <summary>
    /// 最外层称号载入
    /// </summary>
    public void CreateEffect(int id,GameObject obj)
    {


        // Skips objects that already have more children than a constant-table value, so repeat
        // calls do not stack effects.
        if (obj.transform.childCount > ConstantTable.GetInt(11440))
        {
            return;
        }
        effectPath = LoadCharMeshData(id);

        // The callback reads these fields, so a second CreateEffect before the first download ends
        // makes both loads attach to the second path and parent.
        parentObject = obj;
        ResKit.ObjCache.StartDownload(new string[]{ effectPath }, OnEffectLoaded, null, ResKit.ObjCache.CacheType.SELF_REF, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Common), ConstantTable.GetInt(11460) != 0);
    }

    private void OnEffectLoaded()
    {
        UnityEngine.Object tmp = ResKit.ObjCache.GetObj(effectPath);
        // Nothing in the cache for the path means nothing is attached.
        if(tmp == null)
        {
            return;
        }

        GameObject NewMesh = UnityEngine.Object.Instantiate(tmp) as GameObject;

        if (NewMesh == null)
            return;

        NewMesh.transform.parent = parentObject.transform;
        NewMesh.transform.localPosition = Vector3.zero;
        // Passes an array of constant-table length whose elements are all null.
        GameFlow.GetInstance().Trigger<LocalGame.Event.OnLoadedAtlas>(new object[ConstantTable.GetInt(11464)]);
    }

}

/// <summary>
/// 每周不尽PVE 帮派介绍 战绩界面 排行榜界面
/// </summary>
public class WeekNoEndRankData : IEndlessDataProvider
{
    public sbyte mRank;
    public uint mRankValue;
    public int mCid;
    public byte mTimeOut;

    public RankType mRankType;

    public SPlayerInfoRankWorld mWSelf;


    public WeekNoEndRankData(SPlayerInfoRankWeekNode node)
    {
        // The rank comes from the node; the second constructor takes it from the caller instead.
        mRank = node.mRankIndex;
        mRankValue = node.mRankValue;
        mCid = (int)node.mCid;
    }

    public WeekNoEndRankData(SPlayerInfoRankWeekNode node, int value)
    {
        mRank = (sbyte)value;
        mRankValue = node.mRankValue;
        mCid = (int)node.mCid;
    }

    /// <summary>
    /// Every field comes from a constant-table value; mWSelf stays null.
    /// </summary>
    public WeekNoEndRankData()
    {
        mCid = ConstantTable.GetInt(11468);
        mRank = (sbyte)ConstantTable.GetInt(11472);
        mTimeOut = (byte)ConstantTable.GetInt(11476);
        mRankValue = (uint)ConstantTable.GetInt(11480);
    }

    public object GetData()
    {
        return this;
    }

    public enum RankType
    {
        Friend,
        World
    }
}
