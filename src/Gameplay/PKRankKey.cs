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

            public override void AddBehaviour(UIBehavior bhvr)
            {
                base.AddBehaviour(bhvr);
                GetBhvr().RegisterMessage(PKRankBhvr.GroupKey.OnHide, CloseWindow);
                GetBhvr().RegisterMessageOneMessage(PKRankBhvr.GroupKey.OnRankTab, rank => kmy((RankType)rank, kms));
                GetBhvr().RegisterMessageOneMessage(PKRankBhvr.GroupKey.OnBtnTab, button => kmy(kmr, (BtnType)button));
            }

            /// <summary>
            /// Asks the server for the ranking shown (its player-info section) and shows what is
            /// already known of it.
            /// </summary>
            public override void OpenWindow()
            {
                base.OpenWindow();
                EPlayerInfoTag tag = kmr == RankType.Power ? EPlayerInfoTag.E_PlayerInfoTag_RankPowerEx : kmr == RankType.Challenge ? EPlayerInfoTag.E_PlayerInfoTag_RankNoEnd : EPlayerInfoTag.E_PlayerInfoTag_RankArena;
                if (kmr != lastRank || !IsEnabled)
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
                bool challenge = kmr == RankType.Challenge;
                UITools.SetActive(bhvr.ChallengeList.gameObject, challenge);
                UITools.SetActive(bhvr.RankList.gameObject, !challenge);
                if (challenge)
                {
                    WeekNoEndRankCache cache = GameContext<WeekNoEndRankCache>.instance;
                    backupRankDataList = rankDataList;
                    rankDataList = kms == BtnType.FriendBtn ? cache.GetTotalRankListForFriend() : cache.GetTotalRankListForWorld();
                    bhvr.ChallengeList.SetData(rankDataList.ConvertAll(r => (IEndlessDataProvider)r));
                }
                else
                {
                    PKRankCache cache = GameContext<PKRankCache>.instance;
                    List<PKRankData> rows = kms == BtnType.FriendBtn ? cache.GetTotalRankListForFriend() : cache.GetTotalRankListForWorld();
                    bhvr.RankList.SetData(rows.ConvertAll(r => (IEndlessDataProvider)r));
                }
                SelectedIndex = (int)kms;
            }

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
