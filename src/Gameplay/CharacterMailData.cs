using System;
using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// Holds the mail of the character; the character data hub keeps one.
    /// </summary>
    public sealed class CharacterMailData : ObClassBase
    {
        /// <summary>
        /// One mail as the mail window shows it: title, text, time, the rewards by item id and
        /// whether they were taken.
        /// </summary>
        public class MailData
        {
            /// <summary>
            /// RewardState once the rewards were taken.
            /// </summary>
            public const byte Gotted = 1;

            /// <summary>
            /// MailType of a mail sent to every player, which nobody can delete.
            /// </summary>
            public const byte PublicMail = 1;

            /// <summary>
            /// One reward: how many of the item, and at which level.
            /// </summary>
            public class Reward
            {
                public int Count;
                public uint ItemCurLevelIndex;
            }

            public ulong MailId;
            public byte MailType;
            public string Title;
            public string Content;
            public DateTime BeginTimeUtc;
            public byte RewardState;
            public Dictionary<uint, Reward> Rewards = new Dictionary<uint, Reward>();

            public bool IsPublicMail()
            {
                return MailType == PublicMail;
            }
        }
    }
}
