// Stand-in for the game server's tasks: quests and achievements with their counters (Quest,
// TaskTemplate, TaskCounterCsv), hand-ins rewarded from ItemAwardInfo, the liveness score and its
// boxes (3058), and the month's sign-in with its chests (NewSignIn).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Gameplay;

namespace GameServer
{
    public sealed partial class Character
    {
        /// <summary>Quest and achievement states (ETaskState) by task id; null until first given.</summary>
        public Dictionary<uint, ETaskState> Tasks;

        /// <summary>Counts by counter id.</summary>
        public Dictionary<uint, uint> Counters = new Dictionary<uint, uint>();

        /// <summary>The liveness score (Quest ActivityPoint of quests handed in) and the boxes taken (bit id-1).</summary>
        public uint Liveness;
        public uint LivenessBoxes;

        /// <summary>The achievement score.</summary>
        public uint AchieveScore;

        /// <summary>Days signed in SignMonth, the last day signed and the chests taken (bit by days).</summary>
        public uint SignDays;
        public DateTime SignMonth;
        public DateTime LastSignIn;
        public uint SignChests;
    }

    public sealed partial class Server
    {
        private void RegisterTasks()
        {
            On<PlayerActivityAckPacket>(OnSubmitQuest);
            On<PlayerAchieveAckPacket>(OnSubmitAchieve);
            On<PlayerCounterListAckPacket>(OnLivenessBox);
            On<ZoneCountPacket>(OnSignIn);
            On<PlayerSignAckPacket>(OnSignInChest);
            Info(FillTasks);
        }

        /// <summary>
        /// The character's tasks; a new character gets every achievement and every quest that
        /// follows none (TaskTemplate Type tells them apart), counting.
        /// </summary>
        private Dictionary<uint, ETaskState> Tasks(Character character)
        {
            if (character.Tasks == null)
            {
                character.Tasks = new Dictionary<uint, ETaskState>();
                foreach (Dictionary<string, string> row in Table("Quest").Where(row => row["parentId"] == "0"))
                {
                    character.Tasks[uint.Parse(row["QuestId"])] = ETaskState.COUNTING;
                }
                foreach (Dictionary<string, string> row in Table("TaskTemplate").Where(row => row["Type"] == AchievementConstDefine.AchieveType.ToString()))
                {
                    character.Tasks[uint.Parse(row["taskid"])] = ETaskState.COUNTING;
                }
            }
            return character.Tasks;
        }

        /// <summary>
        /// Adds to the counters of an event (TaskCounterCsv Eventid); a counting task whose counter
        /// reaches Maxcount is finished.
        /// </summary>
        private void CountEvent(Character character, EEventId eventId, uint count)
        {
            foreach (Dictionary<string, string> counter in Table("TaskCounterCsv").Where(row => row["Eventid"] == ((int)eventId).ToString()))
            {
                uint id = uint.Parse(counter["Counterid"]);
                uint held;
                character.Counters.TryGetValue(id, out held);
                character.Counters[id] = Math.Min(held + count, uint.Parse(counter["Maxcount"]));
                Dictionary<string, string> task = Row("TaskTemplate", "Counterid", id);
                ETaskState state;
                if (task != null && Tasks(character).TryGetValue(uint.Parse(task["taskid"]), out state) && state == ETaskState.COUNTING
                    && character.Counters[id] >= uint.Parse(counter["Maxcount"]))
                {
                    character.Tasks[uint.Parse(task["taskid"])] = ETaskState.COUNT_FINISHED;
                }
            }
        }

        private void FillTasks(Character character, PlayerFullInfoPacket info)
        {
            List<SPlayerInfoQuestNode> quests = new List<SPlayerInfoQuestNode>();
            List<SPlayerInfoAchieveNode> achieves = new List<SPlayerInfoAchieveNode>();
            List<SPlayerInfoCounterNode> counters = new List<SPlayerInfoCounterNode>();
            foreach (KeyValuePair<uint, ETaskState> task in Tasks(character))
            {
                Dictionary<string, string> template = Row("TaskTemplate", "taskid", task.Key);
                uint counterId = template == null ? 0 : uint.Parse(template["Counterid"]);
                bool achieve = template != null && template["Type"] == AchievementConstDefine.AchieveType.ToString();
                if (achieve)
                {
                    achieves.Add(new SPlayerInfoAchieveNode { mAid = task.Key, mAchieveState = (uint)task.Value });
                }
                else
                {
                    quests.Add(new SPlayerInfoQuestNode { mQid = task.Key, mState = (byte)task.Value, mCounterId = counterId });
                }
                if (counterId != 0)
                {
                    uint count;
                    character.Counters.TryGetValue(counterId, out count);
                    counters.Add(new SPlayerInfoCounterNode { mCounterId = counterId, mCurCount = count, mCounterTypeId = task.Key,
                        mCounterType = (byte)(achieve ? ETaskType.ETT_AchieveTask : ETaskType.E_TaskType_Quest) });
                }
            }
            info.QuestInfo.mList = quests.ToArray();
            info.QuestInfo.mCount = (ushort)quests.Count;
            info.AchieveInfo.mList = achieves.ToArray();
            info.AchieveInfo.mCount = (ushort)achieves.Count;
            info.CounterInfo.mList = counters.ToArray();
            info.CounterInfo.mCount = (ushort)counters.Count;
            info.StatAchieveInfo.mAchievePoint = character.AchieveScore;
            info.BaseInfo.mActivity = (byte)Math.Min(character.Liveness, byte.MaxValue);
            info.SignInData = new SPlayerInfoSignInData();
            info.SignInData.mCountMth = (byte)(character.SignMonth == ThisMonth() ? character.SignDays : 0);
            info.SignInData.mToday = (byte)(character.LastSignIn == DateTime.Today ? 1 : 0);
            info.SignInData.mStateSum = character.SignMonth == ThisMonth() ? character.SignChests : 0;
        }

        /// <summary>
        /// Hands in a finished quest: its Quest row's reward (ItemAwardInfo), its ActivityPoint to
        /// the liveness score, and the quests that follow it start.
        /// </summary>
        private void OnSubmitQuest(Connection connection, PlayerActivityAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> quest = Row("Quest", "QuestId", packet.ActivityId);
            ETaskState state;
            if (quest == null || !Tasks(character).TryGetValue(packet.ActivityId, out state))
            {
                Refuse(connection, EErrorCode.E_ECode_Task_NotExist);
                return;
            }
            if (state != ETaskState.COUNT_FINISHED)
            {
                Refuse(connection, EErrorCode.E_ECode_Task_State);
                return;
            }
            character.Tasks[packet.ActivityId] = ETaskState.FINISHED;
            character.Liveness += uint.Parse(quest["ActivityPoint"]);
            foreach (Dictionary<string, string> next in Table("Quest").Where(row => row["parentId"] == packet.ActivityId.ToString()))
            {
                character.Tasks[uint.Parse(next["QuestId"])] = ETaskState.COUNTING;
            }
            foreach (SUidCountNode item in Award(uint.Parse(quest["RewardInfoId"])))
            {
                GiveReward(character, item);
            }
            PlayerActTempPacket reply = new PlayerActTempPacket();
            reply.ActivityId = packet.ActivityId;
            reply.Step = (ushort)ETaskState.FINISHED;
            connection.Send(PlayerActTempPacket.MessageId, reply);
            SendPlayerInfo(connection);
        }

        /// <summary>
        /// Hands in a finished achievement. No table gives an achievement's points, so the score
        /// stays what the character holds.
        /// </summary>
        private void OnSubmitAchieve(Connection connection, PlayerAchieveAckPacket packet)
        {
            Character character = connection.Character;
            ETaskState state;
            if (!Tasks(character).TryGetValue((uint)packet.AchieveId, out state))
            {
                Refuse(connection, EErrorCode.E_ECode_Task_NotExist);
                return;
            }
            if (state != ETaskState.COUNT_FINISHED)
            {
                Refuse(connection, EErrorCode.E_ECode_Task_State);
                return;
            }
            character.Tasks[(uint)packet.AchieveId] = ETaskState.FINISHED;
            PlayerCounterPacket reply = new PlayerCounterPacket();
            reply.Id = (ushort)packet.AchieveId;
            reply.Kind = (byte)ETaskState.FINISHED;
            reply.Value = (int)character.AchieveScore;
            connection.Send(PlayerCounterPacket.MessageId, reply);
        }

        /// <summary>
        /// Takes a liveness box (3058: id, needed score, item and count in its columns 3013, 3018
        /// and 3037) once the score reaches it.
        /// </summary>
        private void OnLivenessBox(Connection connection, PlayerCounterListAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> box = Row("3058", "3013", packet.Count);
            if (box == null || packet.Count == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_ActivityReward_NotItem);
                return;
            }
            uint bit = 1u << (int)(packet.Count - 1);
            if ((character.LivenessBoxes & bit) != 0)
            {
                Refuse(connection, EErrorCode.E_ECode_ActivityReward_Gained);
                return;
            }
            if (character.Liveness < uint.Parse(box["3018"]))
            {
                Refuse(connection, EErrorCode.E_ECode_ActivityReward_Score);
                return;
            }
            character.LivenessBoxes |= bit;
            MatchCollection item = Regex.Matches(box["3037"], "[0-9]+");
            GiveReward(character, Item(item[0].Value, item[1].Value));
            SendPlayerInfo(connection);
            PlayerCounterListPacket reply = new PlayerCounterListPacket();
            reply.Count = character.LivenessBoxes;
            reply.Flags = (ushort)packet.Count;
            connection.Send(PlayerCounterListPacket.MessageId, reply);
        }

        private static DateTime ThisMonth()
        {
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        }

        /// <summary>
        /// Signs today in as the month's next day and gives that day's NewSignIn Reward; a second
        /// sign-in the same day is refused.
        /// </summary>
        private void OnSignIn(Connection connection, ZoneCountPacket packet)
        {
            Character character = connection.Character;
            if (character.LastSignIn == DateTime.Today)
            {
                Refuse(connection, EErrorCode.E_ECode_Signin_Already);
                return;
            }
            if (character.SignMonth != ThisMonth())
            {
                character.SignMonth = ThisMonth();
                character.SignDays = 0;
                character.SignChests = 0;
            }
            Dictionary<string, string> day = Row("NewSignIn", "DayIndex", packet.Count);
            if (day == null || packet.Count != character.SignDays + 1)
            {
                Refuse(connection, EErrorCode.E_ECode_Signin_SysLimit);
                return;
            }
            character.LastSignIn = DateTime.Today;
            character.SignDays++;
            string[] reward = day["Reward"].Split(':');
            SUidCountNode item = Item(reward[0], reward[1]);
            GiveReward(character, item);
            SendPlayerInfo(connection);
            ZoneDetailPacket reply = new ZoneDetailPacket();
            reply.ZoneId = packet.Count;
            reply.Level = (ushort)character.SignDays;
            reply.Status = 1;
            reply.PlayerUlidList = new[] { new SPlayerUlidNode { mUlid = item.mUid, mCount = item.mCount } };
            connection.Send(ZoneDetailPacket.MessageId, reply);
        }

        /// <summary>
        /// Takes the chest of a number of days signed this month (NewSignIn TotalRewards of that
        /// day's row), once the days are signed.
        /// </summary>
        private void OnSignInChest(Connection connection, PlayerSignAckPacket packet)
        {
            Character character = connection.Character;
            Dictionary<string, string> day = Row("NewSignIn", "DayIndex", packet.Day);
            if (day == null || day["TotalRewards"].Length == 0)
            {
                Refuse(connection, EErrorCode.E_ECode_BoxGain_NotExist);
                return;
            }
            uint bit = 1u << packet.Day;
            if (character.SignMonth != ThisMonth() || character.SignDays < packet.Day || (character.SignChests & bit) != 0)
            {
                Refuse(connection, (character.SignChests & bit) != 0 ? EErrorCode.E_ECode_Signin_Already : EErrorCode.E_ECode_Signin_LessDay);
                return;
            }
            character.SignChests |= bit;
            string[] reward = day["TotalRewards"].Split(':');
            GiveReward(character, Item(reward[0], reward[1]));
            SendPlayerInfo(connection);
            PlayerSignStatePacket reply = new PlayerSignStatePacket();
            reply.Day = packet.Day;
            connection.Send(PlayerSignStatePacket.MessageId, reply);
        }
    }
}
