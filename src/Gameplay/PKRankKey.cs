using System.Collections.Generic;
using UnityEngine;
using UISystem;

	namespace Gameplay
	{
		public sealed class PKRankKey : BhvrViewBase<PKRankKey, PKRankBhvr>
		{
		    public static int SharedCounter;
		    public bool IsEnabled;
		    public int SelectedIndex;
		    public RankType kmr;
            /// <summary>
            /// Defaults to the WordBtn tab rather than FriendBtn, the enum's zero value.
            /// </summary>
            public BtnType kms = BtnType.WordBtn;
		    private RankType lastRank;
		    private BtnType lastButton;

		    private List<WeekNoEndRankData> rankDataList;
            private List<WeekNoEndRankData> backupRankDataList;
            private bool isDirty = false;

		    public enum RankType
		    {
		        //- 战力排行榜
                Power = 0,
                //- 闯关排行榜
                Challenge,
                //- 会赛排行榜
                Pk,
                ERankArena = Pk,
		    }

		    public enum BtnType
		    {
                FriendBtn = 0,
                WordBtn = 1,
                EBtnRankMe = 2,
		    }

            /// <summary>Which arena's ranking the list shows; 0 is the first.</summary>
            public int ArenaType;

            /// <summary>
            /// Shows the ranking of a type on a tab; the list is read again on the next refresh.
            /// </summary>
            public void kmy(RankType rank, BtnType button)
            {
                lastRank = kmr;
                lastButton = kms;
                kmr = rank;
                kms = button;
                isDirty = true;
                OpenWindow();
            }
		}
	}
