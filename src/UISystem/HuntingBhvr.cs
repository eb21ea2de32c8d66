/*
 * Holds a hunting screen: per-room clear, lock and back objects, current and required stat labels,
 * boss sprites, trigger arrays, four edge points and count labels. It has hide, tab, begin and
 * reset keys.
 */
using UnityEngine;
namespace UISystem
{
    public class HuntingBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide = 0,
            OnTabClick,
            OnBegin,
            OnReset,
        }


        public GameObject[] IsClerObj;

        public UILabel[] LockLabel;
        public GameObject[] BackObj;
        public UILabel Attack;
        public UILabel Defense;
        public UILabel NeedAttack;
        public UILabel NeedDefense;
        public UILabel DefenseLabel;
        public UILabel PowerLabel;
        public UISprite[] BoosSprite;

        /// <summary>
        /// mCamera is marked IsCanNull, so expect it to be unassigned.
        /// </summary>
        [UIVariable(IsCanNull = true)]
        public Camera mCamera;

        /// <summary>
        /// This array defaults to three null slots matching the indices noted beside it. Serialized
        /// data assigned in Unity replaces this default.
        /// </summary>
        public GameObject[] Trigers = new GameObject[3]; // 0 追踪 1 回想 2 开始 
        /// <summary>
        /// This array defaults to four slots, one for each index noted beside it.
        /// </summary>
        public GameObject[] resetTrigers = new GameObject[4];//0 main 1 elit 2 rate 3  hell

        /// <summary>
        /// The four edge Transforms are separate fields, each assigned on its own.
        /// </summary>
        public Transform TopPoint;
        public Transform BottomPoint;
        public Transform LeftPoint;
        public Transform RightPoint;

        public UILabel InCount;
        public UILabel SurplusCount;


    }
}
