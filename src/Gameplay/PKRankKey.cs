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

            public override void AddBehaviour(UIBehavior bhvr)
            {
                base.AddBehaviour(bhvr);
                GetBhvr().RegisterMessage(PKRankBhvr.GroupKey.OnHide, CloseWindow);
                GetBhvr().RegisterMessageOneMessage(PKRankBhvr.GroupKey.OnRankTab, rank => SelectRank((RankType)rank, CurrentButton));
                GetBhvr().RegisterMessageOneMessage(PKRankBhvr.GroupKey.OnBtnTab, button => SelectRank(CurrentRank, (BtnType)button));
            }

            /// <summary>
            /// Asks the server for the ranking shown (its player-info section) and shows what is
            /// already known of it.
            /// </summary>
            public override void OpenWindow()
            {
                base.OpenWindow();
                EPlayerInfoTag tag = CurrentRank == RankType.Power ? EPlayerInfoTag.E_PlayerInfoTag_RankPowerEx : CurrentRank == RankType.Challenge ? EPlayerInfoTag.E_PlayerInfoTag_RankNoEnd : EPlayerInfoTag.E_PlayerInfoTag_RankArena;
                if (CurrentRank != lastRank || !IsEnabled)
                {
                    ChatRequester.AskPlayerStateInfo(tag, 0);
                }
                IsEnabled = true;
                isDirty = true;
            }

            public override void CloseWindow()
            {
                base.CloseWindow();
                IsEnabled = false;
            }

            /// <summary>A ranking came: the list is shown again at the next tick.</summary>
            public void Refresh()
            {
                isDirty = true;
            }

            public override void Tick()
            {
                base.Tick();
                if (isDirty && isActive && GetBhvr() != null)
                {
                    isDirty = false;
                    ShowRank();
                }
            }

            /// <summary>
            /// Shows the rows of the ranking and tab chosen: the challenge ranking on its own list,
            /// the power and PK rankings (the value ranking last sent) on the other; the friend
            /// tab ranks the character among its friends, the others show the world.
            /// </summary>
            private void ShowRank()
            {
                PKRankBhvr bhvr = GetBhvr();
                bool challenge = CurrentRank == RankType.Challenge;
                UITools.SetActive(bhvr.ChallengeList.gameObject, challenge);
                UITools.SetActive(bhvr.RankList.gameObject, !challenge);
                if (challenge)
                {
                    WeekNoEndRankCache cache = GameContext<WeekNoEndRankCache>.instance;
                    backupRankDataList = rankDataList;
                    rankDataList = CurrentButton == BtnType.FriendBtn ? cache.GetTotalRankListForFriend() : cache.GetTotalRankListForWorld();
                    bhvr.ChallengeList.SetData(rankDataList.ConvertAll(r => (IEndlessDataProvider)r));
                }
                else
                {
                    PKRankCache cache = GameContext<PKRankCache>.instance;
                    List<PKRankData> rows = CurrentButton == BtnType.FriendBtn ? cache.GetTotalRankListForFriend() : cache.GetTotalRankListForWorld();
                    bhvr.RankList.SetData(rows.ConvertAll(r => (IEndlessDataProvider)r));
                }
                SelectedIndex = (int)CurrentButton;
            }

            /// <summary>
            /// Shows the ranking of a type on a tab; the list is read again on the next refresh.
            /// </summary>
            public void SelectRank(RankType rank, BtnType button)
            {
                lastRank = CurrentRank;
                lastButton = CurrentButton;
                CurrentRank = rank;
                CurrentButton = button;
                isDirty = true;
                OpenWindow();
            }
		}
	}
