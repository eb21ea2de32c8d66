/*
 * Holds the NoEnd screen: a drop items panel, per-room clear objects, trigger arrays, lock labels,
 * border colors, score and feat labels, an optional camera, four edge points and an energy cost
 * label. It has eight keys.
 */
using UnityEngine;
namespace UISystem
{
    public class NoEndBhvr : UIBehavior
    {
        /// <summary>
        /// OnHideBtn is pinned to 0, so OnWorldRankBtn is 7.
        /// </summary>
        public enum GroupKey
        {
            OnHideBtn=0,
            OnBeginBtn,
            OnShopClick,
            OnTabClick,

            OnShowDropItems,
            OnHideDropItems,
            OnFrendRankBtn,
			OnWorldRankBtn,

		}

        public GameObject DropItemsPanel;        //掉落物品的参数
        public GameObject[] IsClear;                //获得房间是否干干净净
      

        /// <summary>
        /// The default sizes of three and four match HuntingBhvr, and serialized data replaces
        /// them.
        /// </summary>
        public GameObject[] Trigers = new GameObject[3];
        public GameObject[] resetTrigers = new GameObject[4];

        public UILabel[] LockLabel;                         // 房间的条件描述
        public GameObject[] BackColor;                  // 地图的边框颜色
        public UILabel labelHistoryMaxScore;
        public UILabel labelMaxBound;
        public UILabel labelFeats;
        /// <summary>
        /// mCamera is marked IsCanNull, so expect it to be unassigned.
        /// </summary>
        [UIVariable(IsCanNull = true)]
        public Camera mCamera;
        /// <summary>
        /// These are the same four points as in HuntingBhvr in a different order. Unity serializes
        /// by field name, so the order doesn't matter.
        /// </summary>
        public Transform LeftPoint;
        public Transform RightPoint;
        public Transform TopPoint;
        public Transform BottomPoint;

        public UILabel CostEngry;                   // 需求精力


    }
}
