/*
 * Holds the friends screen's references as four list sets: friends, requests, sent and push. Each
 * set has an item prefab, a panel and an EndlessList. It also holds a grid, three tab toggles,
 * friend count and energy labels, and the point, request and change-button objects.
 */
using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// 好友主界面
    /// </summary>
    public class FriendsBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Hide,
            OnClickBtnChange,
            OnClickChangeFBrnBtnMes,
            OnClickSearchBtn,
            OnClickMessage,
            OnClickClearOfReceive,
            OnClickClearOfSent
        }

        /// <summary>
        /// UnityEngine.GameObject written in full names the same type as plain GameObject under the
        /// using above.
        /// </summary>
        public UnityEngine.GameObject mItemPrefab;
        
        public UnityEngine.GameObject ItemListPanle;
        
        public UnityEngine.GameObject mRequestPrefab;
        
        public UnityEngine.GameObject RequestListPanle;
        
        public UnityEngine.GameObject mSentPrefab;
        
        public UnityEngine.GameObject SentListPanle;

        public BetterUIGrid btUIGrid;

        public UnityEngine.GameObject mPushPrefab;

        public UnityEngine.GameObject PushListPanle;

        /// <summary>
        /// Three is only the default length, and Unity replaces it with the array saved in the
        /// inspector.
        /// </summary>
        public UIToggle[] ChangeCheckbox = new UIToggle[3];

        public UILabel FriendCount;
        
        public UILabel GiveEnergyFriendNum;

        public UnityEngine.GameObject FriendPointObj;

        public UILabel GiveEnergyNum;
        public UnityEngine.GameObject HasRequestObj;

        public UnityEngine.GameObject ChangeFriendBtnObj;
        
        public EndlessList friendEnd;
        
        public EndlessList requestList;
        
        public EndlessList sentList;

        public EndlessList pushList;
    }
}
