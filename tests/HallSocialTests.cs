using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Gameplay;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall's friends, chat and ranking screens, opened on a character in the hall after the boot
    /// (the hall level's own load stops at AtlasSwitcher, see GUIDE.md, so the hall window is opened as
    /// UIManager.SwitchHall opens it); the server's replies are handed to the data classes.
    /// </summary>
    public class HallSocialTests : DataTest, IDisposable
    {
        const uint Me = 42;

        /// <summary>A character in the hall, after a boot to the login window.</summary>
        static CharacterDataHub InHall()
        {
            ForgetWindows();
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < 20 && !(BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar() != null && BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar().isActive); Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            CharacterDataHub hub = GameContext.SetCurrentCharacter(Me);
            UIManager.SwitchHall();
            return hub;
        }

        /// <summary>
        /// UIManager makes its windows once a process, and each window type keeps the window it
        /// found: both are forgotten before and after each test, so each boot makes them again.
        /// </summary>
        static void ForgetWindows()
        {
            const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            var types = (System.Collections.Generic.Dictionary<Type, Type>)typeof(UIManager).GetField("mTypeDic", statics).GetValue(null);
            foreach (var pair in types)
            {
                typeof(BehaviourLocator<,>).MakeGenericType(pair.Value, pair.Key).GetField("_win", statics).SetValue(null, null);
            }
            types.Clear();
            ((System.Collections.IDictionary)typeof(UIManager).GetField("mWindowDic", statics).GetValue(null)).Clear();
        }

        void IDisposable.Dispose()
        {
            ForgetWindows();
            Dispose();
        }

        /// <summary>An endless list as its prefab holds it: in a clipped scroll view, with rows of a cell type.</summary>
        static void Rows(EndlessList list, Type cell)
        {
            list.gameObject.AddComponent<UIPanel>();
            list.gameObject.AddComponent<UIScrollView>();
            list.ItemPrefab = Placeholders.Create(cell.Name, cell);
        }

        /// <summary>Raises a GroupKey event of a window as a widget's click does.</summary>
        static void Click(UIBehavior owner, Enum key, int param = -1)
        {
            GameObject widget = new GameObject(key.ToString());
            widget.transform.SetParent(owner.transform);
            UIMessageTriger triger = widget.AddComponent<UIMessageTriger>();
            triger.groupKey = Convert.ToInt32(key);
            triger.paramType = param < 0 ? UIMessageTriger.ParamType.None : UIMessageTriger.ParamType.Int;
            triger.param = param;
            widget.SendMessage("OnClick");
        }

        static string Notified()
        {
            return BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().GetBhvr().MessageText.text;
        }

        [Fact]
        public void TheFriendsWindowFromTheJumpRouterShowsEachSectionOnItsTabAndClearsTheAskingPlayers()
        {
            InHall();
            FriendData data = GameContext<FriendData>.instance;
            data.UpdateData(new SPlayerInfoRFriend { mList = new[] { new SPlayerInfoRFriendNode { mCid = 7 }, new SPlayerInfoRFriendNode { mCid = 8, mIsEnergy = 1 } } });
            data.UpdateData(new SPlayerInfoBFriend { mList = new[] { new SPlayerInfoBFriendNode { mCid = 9 } } });
            Assert.True(JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Friend, 0));
            FriendsWindow window = BehaviourLocator<FriendsWindow, FriendsBhvr>.GetTaskProgressBar();
            Rows(window.GetBhvr().friendEnd, typeof(FriendEndlessItem));
            Rows(window.GetBhvr().requestList, typeof(FriendEndlessItem));
            window.Tick();
            Assert.Equal(new uint[] { 8, 7 }, window.friendList.ConvertAll(f => f.Cid));
            Assert.Equal("2", window.GetBhvr().FriendCount.text);
            Assert.True(window.GetBhvr().HasRequestObj.activeSelf);

            window.GetBhvr().ChangeCheckbox[0].value = false;
            window.GetBhvr().ChangeCheckbox[1].value = true;
            Click(window.GetBhvr(), FriendsBhvr.GroupKey.OnClickBtnChange);
            window.Tick();
            Assert.Equal(ERFriendType.ERRequest, window.friendType);
            Assert.Equal(new uint[] { 9 }, window.friendList.ConvertAll(f => f.Cid));

            Click(window.GetBhvr(), FriendsBhvr.GroupKey.OnClickClearOfReceive);
            Assert.Empty(data.Applicants);
            Click(window.GetBhvr(), FriendsBhvr.GroupKey.OnClickClearOfReceive);
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_NoApplyFriends), Notified());
        }

        [Fact]
        public void AnEmptyChatLineOrAPrivateLineToOneselfIsRefusedAndKeepsTheInput()
        {
            InHall();
            ChatPanel chat = BehaviourLocator<ChatPanel, ChatBhvr>.GetTaskProgressBar();
            chat.ShowTab(ChatPanel.CheckType.EPrivat);
            Assert.True(chat.isActive);
            Click(chat.GetBhvr(), ChatBhvr.GroupKey.OnSubmitText);
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_MsgCantBeNull), Notified());

            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().CloseWindow();
            chat.GetBhvr().TextInputer.value = "hi";
            chat.GetBhvr().PrivateCidInput.value = Me.ToString();
            Click(chat.GetBhvr(), ChatBhvr.GroupKey.OnSubmitText);
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_NoChatToSelf), Notified());
            Assert.Equal("hi", chat.GetBhvr().TextInputer.value);
        }

        [Fact]
        public void ASearchForANameNobodyHasSaysSoAndAFoundPlayerCanBeAsked()
        {
            InHall();
            SearchFriendPanel search = BhvrViewBase<SearchFriendPanel, SearchFriendBhvr>.GetTaskProgressBar();
            UIManager.InitBehaviorsByScene(Placeholders.Create("search", typeof(SearchFriendBhvr)), null);
            search.OpenWindow();
            search.GetBhvr().SearchInput.value = "Nobody";
            Click(search.GetBhvr(), SearchFriendBhvr.GroupKey.OnSearch);
            Assert.True(search.isSearching);
            search.OnSearched(new PlayerMessagePacket { SenderId = 0, Content = "Nobody" });
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_PlayerNameNoExist), Notified());
            Assert.False(search.GetBhvr().ResultObj.activeSelf);

            search.OnSearched(new PlayerMessagePacket { SenderId = 9, Content = "Bob" });
            Assert.Equal(9u, search.searchedPlayerId);
            Assert.Equal("Bob", search.GetBhvr().ResultName.text);
            Click(search.GetBhvr(), SearchFriendBhvr.GroupKey.OnAddFriend);
            Assert.False(search.isActive);
        }

        [Fact]
        public void TheWeekChallengeFriendRankingHoldsOnlyTheCharacterAndItsFriendsHighestFirst()
        {
            InHall();
            GameContext<FriendData>.instance.UpdateData(new SPlayerInfoRFriend { mList = new[] { new SPlayerInfoRFriendNode { mCid = 7 } } });
            WeekNoEndRankCache cache = GameContext<WeekNoEndRankCache>.instance;
            cache.UpdateData(new SPlayerInfoRankWeek
            {
                mRankList = new System.Collections.Generic.List<SPlayerInfoRankWeekNode>
                {
                    new SPlayerInfoRankWeekNode { mCid = Me, mRankValue = 10 },
                    new SPlayerInfoRankWeekNode { mCid = 5, mRankValue = 99 },
                    new SPlayerInfoRankWeekNode { mCid = 7, mRankValue = 30 },
                },
            });
            var friends = cache.GetTotalRankListForFriend();
            Assert.Equal(new[] { 7, (int)Me }, friends.ConvertAll(r => r.mCid));
            Assert.Equal(new sbyte[] { 0, 1 }, friends.ConvertAll(r => r.mRank));
            Assert.Equal(3, cache.GetTotalRankListForWorld().Count);
        }
    }
}
