using System.Linq;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall's sign-in, tasks, energy, CDKey and mail jobs against the game server stand-in, from
    /// the hall as UIManager.SwitchHall opens it.
    /// </summary>
    public class HallTasksTests : ServerTest
    {
        static uint Coins()
        {
            return GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Coin);
        }

        /// <summary>The task window's row at a place in its list, or null.</summary>
        static TaskItem Row(int place)
        {
            // Rows are named by the clone name plus their place, so place 1 looks up
            // "TaskItem(Clone)1"; until the list is built the lookup is null, which lets Until
            // poll on it.
            UnityEngine.GameObject row = UnityEngine.GameObject.Find("TaskItem(Clone)" + place);
            return row != null ? row.GetComponent<TaskItem>() : null;
        }

        [Fact]
        public void ASignInPaysCoinsThatFinishADailyQuestWhoseHandInPaysForEnergy()
        {
            GameHallBhvr hall = OpenHall("ann", "Ann").GetBhvr();
            uint start = Coins();
            Assert.True(hall.SignInRedTip.activeSelf);
            Input("click GameHallBhvr/OnClickSignIn", "click SignInBhvr/SignToday");
            CharacterSignInData signIn = GameContext.GetInstance().GetSignIn();
            // The sign-in pays exactly 500 coins over the starting balance, and the red tip clears
            // only after that answer.
            Assert.True(Until(() => signIn.IsTodaySigned() && Coins() == start + 500));
            Assert.False(hall.SignInRedTip.activeSelf);
            Assert.Equal(1u, signIn.GetSiginedDays());
            // A second sign-in on the same day sends nothing new; it only shows the notice with
            // the already-signed text.
            Input("click SignInBhvr/SignToday");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_SignInCantOverToday),
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);

            CharacterQuestData quests = GameContext.Quest;
            // Quest 1004 is expected to reach EFinish from the coins the sign-in paid, before
            // anything is handed in.
            Assert.True(Until(() => quests.GetTaskById(1004) != null && quests.GetTaskById(1004).State == ETaskState.EFinish));
            Assert.True(hall.AwardTip.activeSelf);
            Assert.True(Open<AchieveTipWindow>());
            Assert.Equal(ETaskState.EGoing, quests.GetTaskById(1003).State);
            // Quest 1003 is still EGoing, so handing it in straight through the requester is
            // refused with the task-state error.
            ChatRequester.SubmitTask(1003);
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Task_State)));
            Input("click GameHallBhvr/ClickTaskBtn", "click TaskBhvr/OnTabClick 0");
            Assert.True(Until(() => Row(0) != null));
            CharacterAchieveData.Achieve achieve = GameContext.GetInstance().GetAchieveData(AchieveCsv.Instance.GetAchieveGroups()[0].Achieves[0].AchieveId);
            Assert.Equal(achieve.CounterData.CountToMaxPercentString(), Row(0).ProgressText.text);
            Input("click TaskBhvr/OnTabClick 2");
            Assert.True(Until(() => Row(1) != null && Row(1).NameText.text == quests.GetTaskById(1004).QuestName));
            Input("click TaskItem(Clone)1/OnClickSubmit");
            // The hand-in pays 300 more (start + 500 becomes start + 800) and raises the total
            // score to 20.
            Assert.True(Until(() => quests.GetTaskById(1004).State == ETaskState.EDoned && Coins() == start + 800));
            Assert.Equal(20u, GameContext.GetInstance().HadTotalScore);

            Input("click GameHallBhvr/ClickBuyEnergy", "click MessageBoxBhvr/OnBtnClick 0");
            // Confirming the energy purchase with the message box's button 0 costs 100 coins
            // (start + 800 becomes start + 700) and leaves energy above zero.
            Assert.True(Until(() => Coins() == start + 700 && GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Energy) > 0));
        }

        /// <summary>
        /// A quest's counter reset as the quests' clear resets it, then sent again as the re-ask of
        /// the counters brings it, stands once in its event's group.
        /// </summary>
        [Fact]
        public void AResetCounterSentAgainStandsOnceInItsEventGroup()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            uint counterId = GameContext.Quest.GetTaskById(1003).CounterId;
            uint eventId = hub.GetCounterData(counterId).Data.EventId;
            // The start point: CharacterQuestData's clear, then ReAskActivityQuest's ask.
            hub.ResetCounter(counterId);
            ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.Counter, 0);
            Assert.True(Until(() => hub.GetCounterData(counterId) != null));
            // Exactly one entry in the event's group may carry this counter id, so the counter
            // sent again after the reset must not be added a second time.
            Assert.Single(hub.GetCounters().GetGroupListByEventType((EEventId)eventId), c => c.CounterId == counterId);
        }

        [Fact]
        public void ACDKeyUnknownToItsTableIsRefusedAndAKnownOneSendsItsGiftAsAMail()
        {
            GameHallBhvr hall = OpenHall("ann", "Ann").GetBhvr();
            Input("click GameHallBhvr/ShowWinBtnMsg", "click MenuBhvr/ClickExchange", "click CDKeyBhvr/OnClickSubmit");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_PleaseInputCdk),
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);
            Input("type CDKeyBhvr/KeyInput NOPE", "click CDKeyBhvr/OnClickSubmit");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_CDKey_SysLimit)));
            // The refused key uses one try, leaving TRY_COUNT - 1.
            Assert.Equal(CharacterCDKeyData.TRY_COUNT - 1, GameContext<CharacterCDKeyData>.instance.RestTryTimes);

            CharacterMailData mails = GameContext<CharacterMailData>.instance;
            Input("type CDKeyBhvr/KeyInput HALL-WELCOME", "click CDKeyBhvr/OnClickSubmit");
            // Each known key sends one gift mail, so the mail count goes 0, 1, 2.
            Assert.True(Until(() => mails.GetMails().Count == 1));
            Input("click MenuBhvr/ClickExchange", "type CDKeyBhvr/KeyInput HALL-ARMORY", "click CDKeyBhvr/OnClickSubmit");
            Assert.True(Until(() => mails.GetMails().Count == 2));
            Assert.True(hall.MailDataTip.activeSelf);
            Input("click GameHallBhvr/ClickMailBtn");
            Assert.True(MailboxWindow.GetInstance().isActive);
            // Opening the mailbox marks every mail read; the unread count reaches 0 and the hall's
            // mail tip hides.
            Assert.True(Until(() => mails.UnreadCount == 0));
            Assert.False(hall.MailDataTip.activeSelf);
            Input("click Mailbhvr/OnGetAll");
            // Taking all empties the rewards of every mail.
            Assert.True(Until(() => mails.GetMails().TrueForAll(mail => !mail.HasRewardToTake())));
        }

        [Fact]
        public void AQuestionToCustomerServiceIsSentOnceTypedAndASecondIsRefusedWhileTheFirstWaits()
        {
            OpenHall("ann", "Ann");
            Input("click GameHallBhvr/ShowWinBtnMsg", "click MenuBhvr/ClickHelp", "click HelpBhvr/ShowCustomerServiceWin", "click CustomerServiceBhvr/SureBtn");
            Assert.True(Open<CustomerServiceWindow>());
            Input("type CustomerServiceBhvr/SendInput0 Where is my mail?", "click CustomerServiceBhvr/SureBtn");
            // A sent question clears the first input field to the empty string.
            Assert.Equal(string.Empty, CustomerServiceWindow.GetInstance().GetBhvr().SendInputList[0].value);
            Input("type CustomerServiceBhvr/SendInput0 And my energy?", "click CustomerServiceBhvr/SureBtn");
            // A second question while the first is still unanswered is refused with the
            // have-unanswered error.
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_FeedBack_HaveUnAns)));
        }
    }
}
