using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
    public sealed class ChallengeRankPanel : BehaviourLocator<ChallengeRankPanel, UISystem.ChallengeRankBhvr>
    {
		/// <summary>
		/// Row counts for the top, middle and self sections of the ranking list.
		/// </summary>
		public int TopCount;
		public int MiddleCount;
		public int SelfCount; 

        INoEndRankData mLastData;
        List<WeekNoEndRankData> mListRankData = new List<WeekNoEndRankData>();
        List<SPlayerInfoRankWeekNode> mListRankInfoData = new List<SPlayerInfoRankWeekNode>();
        List<WeekNoEndRankData> mListLevel = new List<WeekNoEndRankData>();
        WeekNoEndRankData mAnotherLevel;
        TaskOverNoEndView.ParamData agencyInfo;
        /// <summary>
        /// Created up front so the player's own row exists before any rank data arrives.
        /// </summary>
        SPlayerInfoRankWeekNode mPalyInfo = new SPlayerInfoRankWeekNode();
        List<SPlayerUlidNode> mPlayerIdList;

        #region CMPARE_RANK
        /// <summary>
        /// Sorts in ascending order of mRankValue, so the lowest value comes first. Equal values
        /// compare as 0, and List.Sort does not keep their original order.
        /// </summary>
        class CmpareSocre : IComparer<SPlayerInfoRankWeekNode>       //返回值确定大小，若Compare返回值大于0则说明x>y
        {
            public int Compare(SPlayerInfoRankWeekNode a, SPlayerInfoRankWeekNode b)
            {
				if (a.mRankValue > b.mRankValue)
				{
					return 1;
				}
				else if (a.mRankValue < b.mRankValue)
				{
					return -1;
				}
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region RankSort
        /// <summary>
        /// Ranking list sections in display order. Last follows Self.
        /// </summary>
        enum RankSort
        {
            Top = 0,
            Middle,
            Self,
            Last
        }

        #endregion

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(ChallengeRankBhvr.GroupKey.Next, OnNext);
            GetBhvr().RegisterMessage(ChallengeRankBhvr.GroupKey.JumpOver, OnJumpOver);
        }

        /// <summary>Opens on an endless run's result, which it hands on to the result screen (Next).</summary>
        public void Show(TaskOverNoEndView.ParamData data)
        {
            agencyInfo = data;
            OpenWindow();
        }

        /// <summary>The run's result screen.</summary>
        private void OnNext()
        {
            CloseWindow();
            TaskOverNoEndView.GetInstance().Show(agencyInfo);
        }

        /// <summary>
        /// Starts the rise from the beginning: the rise trigger plays, the buttons that end it wait
        /// for the animation.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            ChallengeRankBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.SetActive(bhvr.ResetTrigers, false);
                UISystem.UITools.SetActive(bhvr.moveTriger, false);
                UISystem.UITools.SetActive(bhvr.HideButton, false);
                UISystem.UITools.SetActive(bhvr.RiseTriger, true);
            }
        }

        /// <summary>Skips the animation to its end: the rows put back and the button shown.</summary>
        private void OnJumpOver()
        {
            UISystem.UITools.SetActive(GetBhvr().RiseTriger, false);
            OnReset();
            Hide();
        }

        /// <summary>Plays the rise: the move trigger object starts its tween.</summary>
        public void OnMove()
        {
            UISystem.UITools.SetActive(GetBhvr().moveTriger, true);
        }

        /// <summary>Puts the rank rows back: the reset triggers start their tween.</summary>
        public void OnReset()
        {
            UISystem.UITools.SetActive(GetBhvr().moveTriger, false);
            UISystem.UITools.SetActive(GetBhvr().ResetTrigers, true);
        }

        /// <summary>The animation is over: shows the button that hides the panel.</summary>
        public void Hide()
        {
            UISystem.UITools.SetActive(GetBhvr().HideButton, true);
        }
    }
}
