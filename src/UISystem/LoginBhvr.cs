/*
 * Holds the login screen's widgets: effects, a message box, account and zone entries, login
 * dialogs, zone labels, a language selector and three info rows. Its GroupKey lists twenty keys.
 * _InfoItem wraps a root object and labels behind guarded Show and SetValue helpers. Instance and
 * IsActive work as they do in GameHallBhvr.
 */
using System;
using UnityEngine;

namespace UISystem
{
	public class LoginBhvr : UIBehavior
	{
        public UnityEngine.GameObject[] goEffect;

        /// <summary>
        /// No values are pinned, so DeleteClicked is 0 and TrialPlay is 19. Inserting a key shifts
        /// all the keys after it.
        /// </summary>
        public enum GroupKey {
			DeleteClicked,
			HideNotify,
			LeftClicked,
            OnChoiceZoneClick,
            OnHClick,
            OnInfoClick,
            OnLanguageLeft,
            OnLanguageRight,
            OnLocalAccount,
            OnLoginBtnClick,
            OnNewBtnClick,
            OnNotifyClickCloseBtn,
            OnOtherAccount,
            OnQQClicked,
            OnWeixinClicked,
            Quit,
            RightClicked,
			LoginClicked,
			RegClicked,
			TrialPlay,
        }

		/// <summary>
		/// [Serializable] lets Unity store the InfoItems array. As a class, each element is a
		/// reference.
		/// </summary>
		[Serializable]
		public class _InfoItem
		{
			public GameObject RootObj;
			/// <summary>
			/// The initializer sets only the default length of four. Serialized data may change it,
			/// and SetValue checks bounds against whatever length is present.
			/// </summary>
			public UILabel[]  InfoStrings = new UILabel[4] { null, null, null , null};

			/// <summary>
			/// Toggles the whole row through RootObj. An unassigned root makes this a no-op rather
			/// than an exception.
			/// </summary>
			public void Show(bool show)
			{
				if (RootObj != null)
					RootObj.SetActive(show);
			}

			/// <summary>
			/// Writes str only when ix is in range and that label is assigned. With four labels,
			/// SetValue(4, s) and SetValue(-1, s) do nothing, and SetValue(2, s) does nothing when
			/// slot 2 is null. No error is reported in any of these cases.
			/// </summary>
			public void SetValue(int ix, string str)
			{
				if (ix >= 0 && ix < InfoStrings.Length)
				{
					if (InfoStrings[ix] != null)
						InfoStrings[ix].text = str;
				}
			}
		}

		public GameObject MessageboxObj;
		public GameObject MessageboxBtnObj;
		public UILabel MessageboxText;

        public GameObject AccountEntryObj;
        public UILabel AccountNameText;
        public GameObject[] AccountDetailObjs;

		public GameObject ZoneEntryObj;
		public GameObject ZoneListObj;

		public GameObject StartBtnObj;

		public AccountDialogDevTest LoginAndRegPanel;
		public AccountDialog1Channel1Guest AccountDetail1Channel1Guest;

		public ChooseZoneFrame ChoosZonePanel;

		public UILabel ZoneNumber;
		public UILabel ZoneName;
		public UILabel ZoneState;

		/// <summary>The language selector the language buttons step.</summary>
		public LanguageSel LanguageSel;

		/// <summary>
		/// This array defaults to three null slots. The elements themselves aren't null-checked, so
		/// each must be assigned before Show or SetValue is called on it.
		/// </summary>
		public _InfoItem[] InfoItems = new _InfoItem[3] { null, null, null };

		/// <summary>The login window's Bhvr, null before the windows are made.</summary>
		public static LoginBhvr Instance
		{
		    // Uses the same lookup as GameHallBhvr.Instance, but for the login window, and caches
		    // nothing. A null window yields null.
		    get
		    {
		        Gameplay.LoginWindow win = Gameplay.BehaviourLocator<Gameplay.LoginWindow, LoginBhvr>.GetInstance();
		        return win != null ? win.GetBhvr() : null;
		    }
		}

		/// <summary>Whether the login screen is on screen.</summary>
		public bool IsActive()
		{
		    // activeInHierarchy is false when this object or any parent is inactive.
		    return gameObject.activeInHierarchy;
		}
	}
}
