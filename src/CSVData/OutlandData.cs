/*
 * Holds one outland level's configuration as plain public fields. Four text properties store a
 * localization key and resolve it through Localization.Get on every read.
 */
using System;


namespace CSVData
{
    /// <summary>
    /// Instances order by OutlandId alone, so sorting a list of them sorts by id. CompareTo reads
    /// other.OutlandId, so a null argument throws.
    /// </summary>
    public class OutlandData : IComparable<OutlandData>
    {
        public int OutlandId;
        public EOutlandType MapType;
        public int Group;
        public int Index;
        public int UnlockByBeforeId;
        public int UnlockByLevel;
        public uint UnlockByStar;
        public uint UnlockByMoney;
        public int Power;
        public int Defense;
        public int CostEnergy;
        public int SweepTicketCount;
        public int EnterLimit;
        public int GetExp;
        public int GetCoin;
        /// <summary>
        /// Preallocated with three slots, so indexes 0 to 2 can be read before anything is
        /// assigned.
        /// </summary>
        public int[] AchieveIds = new int[3];
        public EMainMapDifficultType DifficultParam;
        public ENoEndType NoEndDiff;
        public int Diff;
        public EEquipOrder WeaponLimit;
        private string outlandName;
        private string instruction;
        public int HideMoney;
        public int InteractMoney;
        public int DropMoney;
        public float SceneHPParam;
        public float SceneDamageParam;
        public float MosterHP;
        public float MonsterDamage;
        public float DamageGrenade2Monster;
        public float DamageGrenade2Boss;
        public float DamageMine2Monster;
        public float DamageMine2Boss;
        public float DamageTurret2Monster;
        public float DamageTurret2Boss;
        public uint OutlandLevelId;
        public int AttackPlayer;
        public string MapIcon;
        /// <summary>
        /// The public fields inFBStoryText and inHallStroyText hold the raw key. Only the
        /// InFBStoryText and InHallStoryText properties return the localized text.
        /// </summary>
        public string inFBStoryText;
        public string InFBStoryIcon;
        public string inHallStroyText;
        public string InHallStoryIcon;
        public int StoryGroup;
        public int BossId;
        public float ScoreRate;
        public int HpRate;
        public float NodePosX;
        public float NodePosY;
        public float NodePosZ;
        public float LinePosX;
        public float LinePosY;
        public float LinePosZ;
        public float LineRPosX;
        public float LineRPosY;
        public float LineRPosZ;
        public float LineSPosX;
        public float LineSPosY;
        public float LineSPosZ;
        public bool IsSpawnNearPlayer;
        public int BattleValue;
        public int OutlandGroup;
        public int AirShipType;
        public int[] DropItems;
        public int BeginNum;
        public bool SmartAi;
        public bool SendGLog;

        public int CompareTo(OutlandData other)
        {
            return OutlandId.CompareTo(other.OutlandId);
        }

        /// <summary>
        /// The setter stores the key unchanged. The getter looks the key up on each read, so the
        /// result follows whatever Localization returns for it at that moment.
        /// </summary>
        public string OutlandName
        {
            get
            {
                return Localization.Get(outlandName);
            }
            set
            {
                outlandName = value;
            }
        }

        public string Instruction
        {
            get
            {
                return Localization.Get(instruction);
            }
            set
            {
                instruction = value;
            }
        }

        public string InFBStoryText
        {
            get
            {
                return Localization.Get(inFBStoryText);
            }
            set
            {
                inFBStoryText = value;
            }
        }

        public string InHallStoryText
        {
            get
            {
                return Localization.Get(inHallStroyText);
            }
            set
            {
                inHallStroyText = value;
            }
        }
    }
}
