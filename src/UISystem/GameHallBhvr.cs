/*
 * Holds the game hall's widgets: role and currency displays, red-tip objects for many features,
 * lock objects with their labels for three modes, and chat rows. Its GroupKey lists 27 click
 * events starting at BagBtnMsg = 0. The static Instance finds the hall window through
 * BehaviourLocator and returns that window's Bhvr. IsActive reports whether this object is active
 * in the hierarchy.
 */
using UnityEngine;
using CSVData;
namespace UISystem
{
	public class GameHallBhvr : UIBehavior
	{
		/// <summary>
		/// Only the first value is pinned to 0, and the rest follow by position. For example,
		/// OnClickSignIn is 16, so a key inserted in the middle renumbers every key after it.
		/// </summary>
		public enum GroupKey
		{
			BagBtnMsg = 0,
			ChangeEquipBtnMsg,
			FriendBtnMsg,
			ShowWinBtnMsg,
			PowerRankBtnMsg,
			HeadBtnMsg,
			OutlandBtnMsg,
			OnChatClick,
			ClickMailBtn,
			ClickBuyEnergy,
			ClickMoneyChange,
			ClickDefrayBtn,
			ClickActivateTask,
			ClickTaskBtn,
			ClickShopBtn,
			ClickCompeteMap,
			OnClickSignIn,//签到
			ClickEquipType,
			EquipLevelUp,
			OnClickMercenary,
			OnCheckVipPrivilege,
			ClickMainMap,
			ClickEndless,
			ClickChallenge,
			ClickPK,
			ClickCharacterAttribute,
			ClickActivateShow,
		}
		public UILabel RoleLevel;
		/// <summary>
		/// The slider's value is a 0 to 1 fraction. For example, 300 of 1200 exp is 0.25.
		/// </summary>
		public UISlider RoleExp;
		public UILabel RoleName;
		public UISprite HeadIcon;
		public UISprite FrameIcon;
		public UILabel CoinText;
		public UILabel MoneyText;
		public UILabel EnergyText;
		public UILabel Attack;
		public UILabel Defense;
		/// <summary>
		/// This field is marked IsCanNull, and its tip says the user center must be disabled when
		/// that SDK is absent. Expect it to be unassigned.
		/// </summary>
		[UIVariable(IsCanNull=true,Tip="没有用户中心的SDK，需要禁用用户中心")]
		public GameObject UserCenterBtn;
		public GameObject[] NewMailTipIcon;
		/// <summary>
		/// This field is also marked IsCanNull, so test it for null before use.
		/// </summary>
		[UIVariable(IsCanNull = true,Tip = "首冲， 现阶段没有")]
		public GameObject FirstChargeObj;
		public UISprite VipIcon;
		public GameObject SignInRedTip;
		public GameObject FriendsRequest;
		public GameObject ShopRedTip;		
		public GameObject HeroTip;
		public GameObject MercenaryTip;
		public GameObject MailDataTip;// Red tip for mail
		public GameObject EquipLevelUpTip;
		public GameObject AwardTip;
		public GameObject LivenessTip;
		public GameObject BagTip;
		public GameObject BagTip1;
		public GameObject NewChatTip;
		public GameObject ActiveTip;
        public GameObject RoomObj;
        public GameObject RoomPosition;
        public GameObject MovePosition;
		/// <summary>
		/// Hunting, NoEnd and PK each pair a lock GameObject with a UILabel, so changing one mode's
		/// lock touches both fields.
		/// </summary>
		public GameObject HuntingLock;
		public UILabel HuntingLockStr;
		public GameObject NoEndLock;
		public UILabel NoEndLockStr;
		public GameObject PKLock;
		public UILabel PKLockStr;

		public GameHallChatInfo[] CommonChats;

		public GameObject VipObj;

		/// <summary>The hall's Bhvr, null before the windows are made.</summary>
		public static GameHallBhvr Instance
		{
		    // Each read repeats the lookup and nothing is cached. A null window yields null, so
		    // callers must test the result before using its fields.
		    get
		    {
		        Gameplay.GameHallWindow win = Gameplay.BehaviourLocator<Gameplay.GameHallWindow, GameHallBhvr>.GetInstance();
		        return win != null ? win.GetBhvr() : null;
		    }
		}

		/// <summary>Whether the hall is on screen.</summary>
		public bool IsActive()
		{
		    // activeInHierarchy is false when this object or any parent is inactive. A hidden
		    // parent therefore makes this false even if the hall object itself is enabled.
		    return gameObject.activeInHierarchy;
		}
	}
}
