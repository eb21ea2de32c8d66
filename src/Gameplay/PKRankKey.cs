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
		    public RankType CurrentRank;
            /// <summary>
            /// Defaults to the WordBtn tab rather than FriendBtn, the enum's zero value.
            /// </summary>
            public BtnType CurrentButton = BtnType.WordBtn;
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
		    }

		    public enum BtnType
		    {
                FriendBtn = 0,
                WordBtn = 1,
		    }
		}
	}
