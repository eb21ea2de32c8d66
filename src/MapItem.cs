/*
 * Renders one chapter of the outland map in an endless list and handles clicks on its nodes.
 * MapItemDataProvider carries a chapter's outland type, index and outland rows, and sorts by
 * chapter index. MapItem.SetData lays out a node and a connecting line per row, marks each node
 * locked or open against the highest unlocked outland id, and shows star counts. It also places
 * one shared unlock-reason badge on the node that unlocks next. Clicking an open node clears the
 * selection in every item of the main map's list, selects the node, and asks the main map window
 * to switch outland.
 */
using UnityEngine;
using UISystem;
using System.Collections.Generic;
using CSVData;
using Gameplay;


public class MapItemDataProvider : System.IComparable<MapItemDataProvider>, IEndlessDataProvider
{
    public EOutlandType OutlandType;
    public int ChapterIndex;
    public List<OutlandData> OutlandList = new List<OutlandData>();

    public object GetData()
    {
        return this;
    }

    /// <summary>
    /// Orders chapters ascending by ChapterIndex, so chapter 2 sorts before chapter 5.
    /// </summary>
    public int CompareTo(MapItemDataProvider other)
    {
        return ChapterIndex.CompareTo(other.ChapterIndex);
    }
}

public class MapItem : EndlessItem
{
    /// <summary>
    /// One map node: its placement transform, finished and unfinished line sprites, normal,
    /// selected and locked visuals, and star objects indexed by star count 0 to 3.
    /// </summary>
    [System.Serializable]
    public class Node
    {
        public Transform NodeTrans;
        public UISprite LineIconUnfinish;
        public UISprite LineIconFinish;
        public GameObject NormalObj;
        public GameObject SelectedlObj;
        public GameObject LockedObj;
        public GameObject[] StarObjs;
    }

    /// <summary>
    /// The single unlock-reason badge, with separate level and star backgrounds, which SetData
    /// moves between nodes.
    /// </summary>
    [System.Serializable]
    public class NormalObj
    {
        public Transform UnlockReasonTrans;
        public UILabel UnlockReasonText;
        public GameObject UnlockReasonBGLevel;
        public GameObject UnlockReasonBGStar;
    }

    public Node[] Nodes;
    public NormalObj Normal;

    private EOutlandType mOutlandType;
    /// <summary>
    /// Outland ids in row order, so a node index maps to its outland id for clicks.
    /// </summary>
    private List<int> mOutlandIdList = new List<int>();

    public override void SetData(IEndlessDataProvider dataProvider)
    {
        MapItemDataProvider data = dataProvider as MapItemDataProvider;
        if (data == null) return;
        // Cleared first so indices stay aligned with the provider's rows when the item is reused.
        mOutlandIdList.Clear();
        bool isUnlockReasonApplied = false;

        for (int i = 0; i < data.OutlandList.Count; ++i)
        {
            OutlandData outlandData = data.OutlandList[i];
            mOutlandIdList.Add(outlandData.OutlandId);
            //position
            mOutlandType = data.OutlandType;
            // Outlands with an id up to this value count as finished and open, and larger ids are
            // locked. With a max of 105, outlands 104 and 105 are open and 106 is locked.
            int maxOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(outlandData.MapType);
            // Rows beyond the Nodes array, or with a null slot, still record their id but get no
            // visuals.
            if (Nodes != null && i < Nodes.Length && Nodes[i] != null)
            {
                if (Nodes[i].NodeTrans != null)
                {
                    Nodes[i].NodeTrans.localPosition = new Vector3(outlandData.NodePosX, outlandData.NodePosY, outlandData.NodePosZ);
                }

                bool IsFinished = outlandData.OutlandId <= maxOutlandId;
                //line
                if (Nodes[i].LineIconFinish != null)
                {
                    Nodes[i].LineIconFinish.gameObject.SetActive(IsFinished);
                    Nodes[i].LineIconFinish.transform.localPosition = new Vector3(outlandData.LinePosX, outlandData.LinePosY, outlandData.LinePosZ);
                    Nodes[i].LineIconFinish.transform.localEulerAngles = new Vector3(outlandData.LineRPosX, outlandData.LineRPosY, outlandData.LineRPosZ);

                    // Line sprite width and height come from the table's scale columns, truncated
                    // to int.
                    Nodes[i].LineIconFinish.width = (int)outlandData.LineSPosX;
                    Nodes[i].LineIconFinish.height = (int)outlandData.LineSPosY;
                }

                if (Nodes[i].LineIconUnfinish != null)
                {
                    Nodes[i].LineIconUnfinish.gameObject.SetActive(!IsFinished);
                    Nodes[i].LineIconUnfinish.transform.localPosition = new Vector3(outlandData.LinePosX, outlandData.LinePosY, outlandData.LinePosZ);
                    Nodes[i].LineIconUnfinish.transform.localEulerAngles = new Vector3(outlandData.LineRPosX, outlandData.LineRPosY, outlandData.LineRPosZ);
                    Nodes[i].LineIconUnfinish.width = (int)outlandData.LineSPosX;
                    Nodes[i].LineIconUnfinish.height = (int)outlandData.LineSPosY;
                }


                //node
                if (outlandData.OutlandId > maxOutlandId)
                {//locked
                    UITools.SetActive(Nodes[i].NormalObj, false);
                    UITools.SetActive(Nodes[i].LockedObj, true);
                    UITools.SetActive(Nodes[i].SelectedlObj, false);

                    // The reason badge appears only on the node whose prerequisite is the latest
                    // unlocked outland, and only once that outland is completed.
                    if (outlandData.UnlockByBeforeId == maxOutlandId)
                    {
                        bool isBeforeCompleted = GameContext.GetInstance().IsOutlandType3NodeCompletedById((uint)maxOutlandId);
                        if (isBeforeCompleted)
                        {
                            // Level is checked first. With UnlockByLevel 20 and a hero level of
                            // 15, the badge shows the required level, 20. The star gap decides
                            // only when the level is already met.
                            int levelDiff = outlandData.UnlockByLevel - GameContext.GetInstance().GetCurUnlockHeroLevel();
                            if (levelDiff > 0)
                            {
                                // The shared badge is reparented under this node. If several nodes
                                // qualify, the last one processed keeps it.
                                Normal.UnlockReasonTrans.parent = Nodes[i].NodeTrans;
                                Normal.UnlockReasonTrans.localPosition = Vector3.zero;
                                Normal.UnlockReasonTrans.gameObject.SetActive(true);

                                Normal.UnlockReasonBGLevel.SetActive(true);
                                Normal.UnlockReasonBGStar.SetActive(false);

                                Normal.UnlockReasonText.text = outlandData.UnlockByLevel.ToString();
                                isUnlockReasonApplied = true;
                            }
                            else
                            {
                                int currentStar = GameContext.GetInstance().GetCurrentNode3Star(outlandData.MapType);
                                // Stars show the gap, not the total: needing 30 with 22 earned
                                // displays 8.
                                long starDiff = outlandData.UnlockByStar - currentStar;
                                if (starDiff > 0)
                                {
                                    Normal.UnlockReasonTrans.parent = Nodes[i].NodeTrans;
                                    Normal.UnlockReasonTrans.localPosition = Vector3.zero;
                                    Normal.UnlockReasonTrans.gameObject.SetActive(true);

                                    Normal.UnlockReasonBGLevel.SetActive(false);
                                    Normal.UnlockReasonBGStar.SetActive(true);

                                    Normal.UnlockReasonText.text = starDiff.ToString();
                                    isUnlockReasonApplied = true;
                                }
                            }
                        }
                    }
                }
                else
                {//normal
                    UITools.SetActive(Nodes[i].NormalObj, true);
                    UITools.SetActive(Nodes[i].LockedObj, false);
                    UITools.SetActive(Nodes[i].SelectedlObj, false);
                }

                int stars = GameContext.GetInstance().GetOutlandType3NodeStars(outlandData.OutlandId);
                // A star count from 0 to 3 activates exactly that one of the first four StarObjs.
                // Any other value leaves the stars as they were.
                if (stars >= 0 && stars <= 3)
                {
                    for (int j = 0; j <= 3; ++j)
                    {
                        UITools.SetActive(Nodes[i].StarObjs[j], j == stars);
                    }
                }

            }
        }

        // No node took the badge, so it is returned under this item and hidden.
        if (!isUnlockReasonApplied)
        {
            Normal.UnlockReasonTrans.parent = transform;
            Normal.UnlockReasonTrans.localPosition = Vector3.zero;
            Normal.UnlockReasonTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ids not in this chapter are ignored.
    /// </summary>
    public void ClickByOutlandId(int outlandId)
    {
        int index = mOutlandIdList.IndexOf(outlandId);
        if (index >= 0)
        {
            OnClickMapBtn(index);
        }
    }

    /// <summary>
    /// 点击章节
    /// </summary>
    public void OnClickMapBtn(int param)
    {
        if (param < 0 || param >= mOutlandIdList.Count)
        {
            return;
        }
        int maxOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(mOutlandType);

        // Locked nodes ignore clicks. The check uses the outland type stored by the last SetData.
        if (mOutlandIdList[param] > maxOutlandId) return;

        // Every item in the main map list clears its selection before this node is selected, so a
        // reset that reaches this item cannot undo the new selection.
        foreach (EndlessItem item in BehaviourLocator<MainMapWindow, MainMapBhvr>.GetInstance().GetBhvr().EndlessList.GetChidren())
        {
            item.UpdateUI();
        }
        if (Nodes != null && param < Nodes.Length && Nodes[param] != null)
        {
            NGUITools.SetActive(Nodes[param].SelectedlObj, true);
            NGUITools.SetActive(Nodes[param].NormalObj, false);
        }
        BehaviourLocator<MainMapWindow, MainMapBhvr>.GetInstance().SwitchOutland(mOutlandIdList[param]);

    }

    public override void UpdateUI()
    {
        // Stops at the first selected node, so each call restores at most one node per item to
        // normal.
        for (int i = 0; i < Nodes.Length;++i )
        {
            if (Nodes[i].SelectedlObj.activeSelf)
            {
                NGUITools.SetActive(Nodes[i].SelectedlObj, false);
                NGUITools.SetActive(Nodes[i].NormalObj, true);
                break;
            }
        }
    }
}
