/*
 * Declares the message types for arena traffic, each a sealed class of plain fields with a static
 * MessageId taken from ConstantTable.ayn. Classes that implement IByteReader produce bytes through
 * Network.PacketCodec.Encode in GetData and GetLength. Classes that implement IByteWriter pass
 * themselves and received bytes to PacketCodec.Decode in Write, and go to PacketCodec.Reset in
 * Reset. No class has code beyond those calls. SArenaPlayerInfoNode is the element type of
 * ArenaPlayerListPacket, while SArenaRecordSet and SArenaRecord are plain holders with no methods.
 */
namespace Gameplay
{
    public sealed class ArenaCountPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Cid is a uint covering 0 to 4294967295; it stays 0 until a caller sets it before
        /// GetData.
        /// </summary>
        public uint Cid;
        /// <summary>
        /// Static and not readonly, so the id is computed when the class is first used, is shared
        /// by every instance, and can be reassigned by any code.
        /// </summary>
        public static ushort MessageId = (ushort)ConstantTable.ayn(21548);

        /// <summary>
        /// Encodes the current field values on every call with nothing cached, so fields changed
        /// after one call show up in the next.
        /// </summary>
        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        /// <summary>
        /// Runs a full Encode just to measure the result, so calling GetData and then GetLength
        /// encodes the packet twice.
        /// </summary>
        public int GetLength() { return GetData().Length; }
    }
    public sealed class ArenaSlotPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// RoomId and SlotIndex start at 0, and a ushort slot index tops out at 65535.
        /// </summary>
        public uint RoomId;
        public ushort SlotIndex;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21552);

        /// <summary>
        /// Passes this object and the received bytes to PacketCodec.Decode; this class checks
        /// neither length nor id before that call.
        /// </summary>
        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        /// <summary>
        /// Every IByteWriter class in this namespace has exactly this pair: Write and Reset, each
        /// forwarding to PacketCodec.
        /// </summary>
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
    public sealed class ArenaLeavePacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Has no instance fields, so all instances hold identical state. Only the type and its
        /// MessageId set it apart from the other field-less packets here: exit, start, cancel,
        /// abandon, leave room, pause, reconnect and heartbeat.
        /// </summary>
        public static ushort MessageId = (ushort)ConstantTable.ayn(21560);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
    public sealed class ArenaStatusPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// No constants are defined for Status, so any value from 0 to 65535 is accepted here
        /// without a check.
        /// </summary>
        public ushort Status;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21564);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
    public sealed class ArenaTimePacket
    : IByteReader
    , ObClassBase
    {
        public uint Timestamp;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21572);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
    public sealed class ArenaJoinPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Mixes widths: two uints, two ushorts and an int; outlandId is the only signed field, so
        /// only it can hold a negative value.
        /// </summary>
        public uint Cid;
        public ushort Mode;
        public ushort Level;
        public uint Score;
        public int outlandId;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21576);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
    public sealed class ArenaExitPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21584);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }
    public sealed class ArenaPlayerListPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Array of SArenaPlayerInfoNode entries that stays null until Decode or other code assigns
        /// it, so readers have to check before iterating.
        /// </summary>
        public SArenaPlayerInfoNode[] PlayerInfos;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21600);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

}

/// <summary>
/// One entry of ArenaPlayerListPacket.PlayerInfos: a player Cid and a rank number, both uint,
/// public and unchecked.
/// </summary>
public class SArenaPlayerInfoNode
{
    public uint mCid;
    public uint mRankNum;
}

/// <summary>
/// mCount and mList are independent fields. Nothing here keeps mCount equal to mList.Length, so
/// code that fills or reads a set has to keep them in step.
/// </summary>
public class SArenaRecordSet
{
    public ushort mCount;
    public uint mLastReqTime;
    public SArenaRecord[] mList;
}

/// <summary>
/// mMode is a byte (0-255) and mUpRank a ushort; the class has no methods, so all meaning lies with
/// the code that reads it.
/// </summary>
public class SArenaRecord
{
    public uint mCid;
    public uint mMatchTime;
    public byte mMode;
    public ushort mUpRank;
}
namespace Gameplay
{
    public sealed class ArenaStartPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21604);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaRankPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Rank is a ushort here, but a byte in ArenaRecordPacket, so moving a value between the
        /// two needs a cast that can drop the high bits.
        /// </summary>
        public ushort Rank;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21608);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaScorePacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Points is a ushort here but a uint in ArenaScoreBoardPacket, so values above 65535 fit
        /// only in the latter.
        /// </summary>
        public ushort Points;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21616);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaUlidListPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Count sits beside UlidList with no code linking them, so whatever Decode or a sender
        /// writes decides whether they agree.
        /// </summary>
        public ushort Count;
        public byte Team;
        public SPlayerUlidNode[] UlidList;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21628);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaBanPacket
    : IByteReader
    , ObClassBase
    {
        public uint BanTime;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21636);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaVotePacket
    : IByteWriter
    , ObClassBase
    {
        public uint Target;
        public ushort VoteType;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21640);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaCancelPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21648);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaItemBuyPacket
    : IByteWriter
    , ObClassBase
    {
        public SPlayerInfoItemBuyActive ItemBuyActive;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21672);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaChatPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Private, with no constructor or setter, so code outside this class cannot assign
        /// AccountId, Verify or OpenId. The strings start null and AccountId starts at 0.
        /// </summary>
        private ulong AccountId;
        private string Verify;
        private string OpenId;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21740);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaSeatPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort SeatIndex;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21744);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaRoomPacket
    : IByteReader
    , ObClassBase
    {
        public uint RoomId;
        public ushort Capacity;
        public ushort Flags;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21752);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaRoomStatePacket
    : IByteWriter
    , ObClassBase
    {
        public ushort State;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21756);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaInvitePacket
    : IByteReader
    , ObClassBase
    {
        public uint Cid;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21764);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaRoomDetailPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Seven single-byte options and a uint Seed, all public. None has a default other than
        /// zero.
        /// </summary>
        public ushort MapId;
        public uint RoomTime;
        public byte Option1;
        public byte Option2;
        public byte Option3;
        public byte Option4;
        public byte Option5;
        public byte Option6;
        public byte Option7;
        public uint Seed;
        public byte Difficulty;
        public byte RoomStatus;
        /// <summary>
        /// Members and Spectators are separate arrays of the same element type, each null until
        /// assigned.
        /// </summary>
        public SArenaRoomMember[] Members;
        public SArenaRoomMember[] Spectators;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21784);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaRewardPacket
    : IByteReader
    , ObClassBase
    {
        public uint Reward;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21792);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaLevelPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Level;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21796);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaRecordPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Rank here is a byte, so only 0-255 fits.
        /// </summary>
        public uint Cid;
        public byte Rank;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21804);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaQueuePacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Position;
        public uint WaitSeconds;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21808);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaAbandonPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21816);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaRematchPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Mode;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21820);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaLeaveRoomPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21828);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaKickPacket
    : IByteWriter
    , ObClassBase
    {
        public uint Cid;
        public ushort Reason;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21832);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaPausePacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21840);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaNamePacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Index;
        public string Nick;
        public string Tag;
        public uint Color;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21852);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaSettingsPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Five independent byte flags; nothing in this class restricts them to 0 or 1.
        /// </summary>
        public byte Flag1;
        public byte Flag2;
        public byte Flag3;
        public byte Flag4;
        public byte Flag5;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21860);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaMapPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort MapIndex;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21864);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaPlayerStatePacket
    : IByteReader
    , ObClassBase
    {
        public uint Cid;
        /// <summary>
        /// Slot1 to Slot5 are separate byte fields rather than an array, so a sixth slot would mean
        /// adding a field.
        /// </summary>
        public byte Slot1;
        public byte Slot2;
        public byte Slot3;
        public byte Slot4;
        public byte Slot5;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21872);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaTeamPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort TeamIndex;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21876);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaScoreBoardPacket
    : IByteReader
    , ObClassBase
    {
        public uint Points;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21884);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaWinPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Result;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21888);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaLoadoutPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Six byte item fields, each 0-255 and named only by position.
        /// </summary>
        public byte Item1;
        public byte Item2;
        public byte Item3;
        public byte Item4;
        public byte Item5;
        public byte Item6;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21896);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaSpawnPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Slot;
        public uint Cid;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21900);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaReconnectPacket
    : IByteReader
    , ObClassBase
    {
        public static ushort MessageId = (ushort)ConstantTable.ayn(21908);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaHealthPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Index;
        /// <summary>
        /// Hp is a uint, so it cannot be negative.
        /// </summary>
        public uint Hp;

        public static ushort MessageId = (ushort)ConstantTable.ayn(21912);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaDamagePacket
    : IByteReader
    , ObClassBase
    {
        public uint Damage;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21920);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaKillPacket
    : IByteWriter
    , ObClassBase
    {
        public uint Cid;
        public ushort Weapon;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21924);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaAssistPacket
    : IByteReader
    , ObClassBase
    {
        public uint Killer;
        public uint Victim;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21932);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaRespawnPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Delay;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21936);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaFlagPacket
    : IByteReader
    , ObClassBase
    {
        public uint Cid;
        public byte Color;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21944);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaTimerPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Frame is a ushort; arithmetic on it wraps past 65535 in the default unchecked context.
        /// </summary>
        public ushort Frame;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21948);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaMoodPacket
    : IByteReader
    , ObClassBase
    {
        public byte Mood;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21956);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaBonusPacket
    : IByteWriter
    , ObClassBase
    {
        public ushort Bonus;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21960);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaHeartbeatPacket
    : IByteReader
    , ObClassBase
    {
        /// <summary>
        /// Field-less like the other empty packets, and GetLength still runs a full Encode on each
        /// call.
        /// </summary>
        public static ushort MessageId = (ushort)ConstantTable.ayn(21968);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaIdListPacket
    : IByteWriter
    , ObClassBase
    {
        public byte Flag;
        /// <summary>
        /// IdList is a uint array, null by default; Flag is a separate byte outside it.
        /// </summary>
        public uint[] IdList;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21980);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaEmotePacket
    : IByteReader
    , ObClassBase
    {
        public uint Cid;
        public byte Emote;
        public static ushort MessageId = (ushort)ConstantTable.ayn(21988);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaMutePacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Private fields with no accessor, so code outside this class cannot read LastSeasonScore
        /// or LastSeasonRank after Write.
        /// </summary>
        private uint LastSeasonScore;
        private ushort LastSeasonRank;
        public static ushort MessageId = (ushort)ConstantTable.ayn(22012);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }

    public sealed class ArenaNoticePacket
    : IByteReader
    , ObClassBase
    {
        public uint Cid;
        public byte NoticeType;

        public static ushort MessageId = (ushort)ConstantTable.ayn(22020);

        public byte[] GetData() { return Network.PacketCodec.Encode(this); }
        public int GetLength() { return GetData().Length; }
    }

    public sealed class ArenaSkinPacket
    : IByteWriter
    , ObClassBase
    {
        /// <summary>
        /// Value is private and the class exposes no getter, so nothing outside the class can read
        /// it directly.
        /// </summary>
        private ushort Value;
        public static ushort MessageId = (ushort)ConstantTable.ayn(22024);

        public void Write(byte[] data) { Network.PacketCodec.Decode(this, data); }
        public void Reset() { Network.PacketCodec.Reset(this); }
    }
}
