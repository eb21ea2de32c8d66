using CSVData;
using UISystem;
using UnityEngine;
using GameUpdate;

namespace Gameplay
{
    /// <summary>
    /// Window controller for hunting, paired with HuntingBhvr.
    /// </summary>
    public sealed class HuntingWindow : BehaviourLocator<HuntingWindow, UISystem.HuntingBhvr>
    {
        public delegate void CallBackRefresh();

        private EHuntingType huntingType;				//类型  精英：0  猎杀：1
        public int selectedIndex;						//难度
        private float slideInertia = 0.25f;				//滑动惯性
        /// <summary>
        /// Fixed at five slots.
        /// </summary>
        public OutlandData[] outlandDataList = new OutlandData[5];		//猎杀

        private float flickSpeed = 0;					//甩动速度
        private float slideSpeed = 0;					//寄存滑动速度；
        private float lastSlideSpeed = 0;					//寄存滑动速度
        private Vector2 startPoint;					//开始点
        private Vector2 currentPoint;					//当前点
        private Vector2 previousPoint;					//前一个点
        /// <summary>
        /// Kept apart from startPoint so a tap can be told from a drag that follows it.
        /// </summary>
        private Vector2 pressPoint;					//判断点击与点击后拖动
        public CallBackRefresh refreshCallback = null;

        /// <summary>Opens the hunting window.</summary>
        public void kag()
        {
            OpenWindow();
        }
    }
}
