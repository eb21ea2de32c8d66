/*
 * Holds the rank-rise screen's items, next and hide buttons and trigger objects. It forwards its
 * Move, Reset and Hide calls to the ChallengeRankPanel's OnMove, OnReset and Hide.
 */
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class ChallengeRankBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Next,
            JumpOver
        }

        public RankRiseItem[] item;
        public GameObject NextButton;

        public GameObject RiseTriger;
        public GameObject moveTriger;

        public GameObject HideButton;

        public GameObject ResetTrigers;

        /// <summary>
        /// Each of the three methods gets the panel from GetInstance. The first call looks it up
        /// with UIManager.FindWindow, and the result is kept in a static field of
        /// BehaviourLocator&lt;ChallengeRankPanel, ChallengeRankBhvr&gt; for later calls.
        /// </summary>
        public void Move()
        {
            BehaviourLocator<ChallengeRankPanel, ChallengeRankBhvr>.GetInstance().OnMove();
        }

        public void Reset()
        {
            BehaviourLocator<ChallengeRankPanel, ChallengeRankBhvr>.GetInstance().OnReset();
        }

        ///动画输出完显示的按钮调用
        public void Hide()
        {
            BehaviourLocator<ChallengeRankPanel, ChallengeRankBhvr>.GetInstance().Hide();
        }
    }
}
