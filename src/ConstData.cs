/*
 * Holds compile-time constants shared across the game: durations in seconds built up from
 * TIME_LAST_MIN, a packed protocol version, buffer lengths, count caps, default timers and default
 * prices. No code runs here. Each value is a C# const, so the compiler copies it into every place
 * that reads it, and a change only reaches code that is rebuilt. Many values are computed from
 * others, so editing a base unit such as TIME_LAST_HOUR also changes every duration derived from
 * it.
 */
using UnityEngine;

public static class ConstData
{
    /// <summary>
    /// Typed int, unlike the uint spans below, so that it can hold -1; a uint constant cannot hold
    /// a negative value.
    /// </summary>
    public const int TIME_POINT_FOREVER = -1;

    /// <summary>
    /// Durations count seconds: a minute is 60, and an hour is 60 of those.
    /// </summary>
    public const uint TIME_LAST_MIN = 60;
    public const uint TIME_LAST_HOUR = 3600;
    /// <summary>
    /// 24 * 3600 = 86400 seconds; the week below is 7 * 86400 = 604800.
    /// </summary>
    public const uint TIME_LAST_DAY = 24 * TIME_LAST_HOUR;
    public const uint TIME_LAST_WEEK = 7 * TIME_LAST_DAY;
    /// <summary>
    /// 10 * 365 * 86400 = 315,360,000 seconds, which ignores leap days and fits well inside uint.
    /// Past about 136 years the product would exceed the uint ceiling, and the compiler rejects an
    /// overflowing constant expression.
    /// </summary>
    public const uint TIME_LAST_FOREVER = 10 * 365 * TIME_LAST_DAY;

    /// <summary>
    /// 0.999999f is still distinct from 1f in single precision, whose spacing just below 1 is about
    /// 6e-8; the next constant is its counterpart just above 1.
    /// </summary>
    public const float FLOAT_LESS_THAN_ONE = 0.999999f;
    public const float FLOAT_MORE_THAN_ONE = 1.000001f;

    //协议ID，用来判断版本
    public const uint PROTOCOL_ID_PRIMARY = 0x00;
    public const uint PROTOCOL_ID_SECONDARY = 0x01;
    public const uint PROTOCOL_ID_TERTIARY = 0x01;
    public const uint PROTOCOL_ID_FINAL = 0x01;
    /// <summary>
    /// Packs the four parts one byte each, high to low: 0x00&lt;&lt;24 | 0x01&lt;&lt;16 |
    /// 0x01&lt;&lt;8 | 0x01 = 0x00010101, which is 65793. Shifts bind tighter than |, so no
    /// parentheses are needed. Each part must stay below 0x100 or it spills into the next byte.
    /// </summary>
    public const uint PROTOCOL_ID = PROTOCOL_ID_PRIMARY << 24 |
                                    PROTOCOL_ID_SECONDARY << 16 |
                                    PROTOCOL_ID_TERTIARY << 8 |
                                    PROTOCOL_ID_FINAL;

    /// <summary>
    /// Zero is reserved as the invalid marker for this id.
    /// </summary>
    public const uint INVALID_USID = 0;

    /// <summary>
    /// 16 is one more than the 15 characters of the longest dotted IPv4 address, 255.255.255.255.
    /// The port, MAC, MD5 and UUID sizes follow the same pattern: 5 digits of 65535, 17 characters
    /// with separators, 32 hex digits and 36 characters, each plus one.
    /// </summary>
    public const uint MAX_LEN_OF_IP = 16;
    public const uint MAX_LEN_OF_HOST = 64;
    public const uint MAX_LEN_OF_MAC = 18;
    public const uint MAX_LEN_OF_PORT = 6;
    public const uint MAX_LEN_OF_BIZKEY = 65;
    public const uint MAX_LEN_OF_MD5KEY = 33;
    public const uint MAX_LEN_OF_UUID = 37;
    public const uint MAX_LEN_OF_ACNAME = 129;
    public const uint MAX_LEN_OF_APASS = 33;
    public const uint MAX_LEN_OF_CNAME = 41;
    public const uint MAX_LEN_OF_BIZTOKEN = 4096;
    public const uint MAX_LEN_OF_LOGINKEY = 129;
    public const uint MAX_LEN_OF_ACCTOKEN = 1024;
    public const uint MAX_LEN_OF_ZONENAME = 41;
    public const uint MAX_LEN_OF_ZONEMSG = 1024;
    public const uint MAX_LEN_OF_FEEDBACK = 1024;
    public const uint MAX_LEN_OF_CDKEY = 9;
    public const uint MAX_LEN_OF_MAILMSG = 3072;
    public const uint MAX_LEN_OF_RANKMSG = 65;
    public const uint MAX_LEN_OF_MOODMSG = 65;
    public const uint MAX_LEN_OF_CRYPTED = 128;
    public const uint MAX_LEN_OF_CRYPTEDTIME = 12;
    public const uint MAX_LEN_OF_CRYPTEDKEY = 45;
    public const uint MAX_LEN_OF_CRYPTEDKEY2 = 36;

    public const uint MAX_COUNT_OF_SERVER = 255;
    public const uint MAX_COUNT_OF_EVENTPARAME = 10;
    public const uint MAX_COUNT_OF_ITEM = 250;
    public const uint MAX_COUNT_OF_EQUIP = 250;
    public const uint MAX_COUNT_OF_TAGSTATE = 200;
    public const uint MAX_COUNT_OF_OUTSTATE = 200;
    public const uint MAX_COUNT_OF_USESTATE = 200;
    public const uint MAX_COUNT_OF_BIZSTATE = 200;
    public const uint MAX_COUNT_OF_OUTSTAR = 3;
    public const uint MAX_COUNT_OF_ACTIVITYTEMP = 6;
    public const uint MAX_COUNT_OF_FEEDBACKUNANS = 5;
    public const uint MAX_COUNT_OF_EQUIPHOLE = 6;
    /// <summary>
    /// 999,999,999 is the largest nine-digit number and sits far below the uint ceiling.
    /// </summary>
    public const uint MAX_COUNT_OF_COIN = 999999999;
    public const uint MAX_COUNT_OF_ENERGY = 500;
    public const uint MAX_COUNT_OF_RCARD = 1000;
    public const uint MAX_COUNT_OF_FRIENDMAIL = 50;
    public const uint MAX_COUNT_OF_CHAR_IN_USER = 1;
    public const uint MAX_COUNT_OF_ITEM_IN_BODY = 16;//装备
    public const uint MAX_COUNT_OF_ITEM_IN_BAG = 16; //背包
    public const uint MAX_COUNT_OF_RFRIEND_IN_CHAR = 128;
    public const uint MAX_COUNT_OF_RFRIEND_IN_PUSH = 10;
    public const uint MAX_COUNT_OF_MESSAGE_IN_CHAR = 80;
    public const uint MAX_COUNT_OF_MAILNUM = 50;
    public const uint MAX_COUNT_OF_MALAWARD = 8;
    public const uint MAX_COUNT_OF_BIZ_FOR_ACTIVITY = 6;
    public const uint MAX_COUNT_OF_BIZ_ITEM_LIST = 8;
    public const uint MAX_COUNT_OF_OUTAWARD = 6;
    public const uint MAX_COUNT_OF_BOXAWARD = 10;
    public const uint MAX_COUNT_OF_GIFTAWARD = 6;
    public const uint MAX_COUNT_OF_EXPUP_ITEMS = 6;
    public const uint MAX_COUNT_OF_NOENDBOX_DAILY = 10;
    public const uint MAX_COUNT_OF_COMPOUND_ITEMS = 5;
    /// <summary>
    /// The six slot part matches MAX_COUNT_OF_EQUIPHOLE, so 1 + 6 = 7.
    /// </summary>
    public const uint MAX_COUNT_OF_SPLIT_ITEMS = 7;    // 一键分解：1背包 + 6节点(装备上的槽位)
    public const uint MAX_COUNT_OF_ACTTEMP_REWARD = 8;
    public const uint MAX_COUNT_OF_ACTTEMP_MSG = 512;
    public const uint MAX_COUNT_OF_FEATS_SHOP = 6;
    public const uint MAX_COUNT_OF_DAY_CDKEY = 10;
    public const uint MAX_COUNT_OF_FRIEND_LIST = 50;
    public const uint MAX_COUNT_OF_APPLYFRIEND_LIST = 50;
    public const uint MAX_COUNT_OF_BEFRIEND_LIST = 50;
    public const uint MAX_COUNT_OF_GIVE_ENERGY = 40;
    public const uint MAX_COUNT_OF_GET_ENERGY = 20;

    public const uint MAX_COUNT_OF_AIRSHIPBEATTACK = 3;
    public const uint MAX_COUNT_OF_AIRSHIPKILL = 20;
    public const uint MAX_COUNT_OF_AIRSHIPHELP = 10;
    public const uint MAX_COUNT_OF_DAYWBOSS = 5;
    public const uint MAX_COUNT_OF_CHATWORLD = 3000;
    public const uint MAX_COUNT_OF_CHATTEAM = 500;
    public const uint MAX_COUNT_OF_CHATARENA = 8;
    public const uint MAX_COUNT_OF_CHATPERSON = 30;
    public const uint MAX_COUNT_OF_GETCHAT = 30;
    public const uint MAX_COUNT_OF_BOXCOINGAIN = 5;
    public const uint MAX_COUNT_OF_SIGNINREP = 10;
    public const uint MAX_COUNT_OF_DAYSHOPGROUP = 6;

    public const uint MAX_COUNT_IN_DAYRANKFLOWER = 5;

    public const uint MAX_NODECOUNT_IN_PLAYERINFOITEM = 250;
    public const uint MAX_NODECOUNT_IN_PLAYERINFOEQUIP = 200;
    public const uint MAX_NODECOUNT_IN_FREEPLAYER = 10;
    public const uint MAX_NODECOUNT_IN_NOENDSTATEKILL = 3;
    public const uint MAX_NODECOUNT_IN_WBOSSSTATE = 2;
    public const uint MAX_NODECOUNT_IN_OPENBOXLIST = 200;
    public const uint MAX_NODECOUNT_IN_FEEDBACKLIST = 10;
    public const uint MAX_NODECOUNT_IN_SIMPLEINFO = 50;
    public const uint MAX_NODECOUNT_IN_FULLINFO = 20;
    public const uint MAX_NODECOUNT_IN_RANK = 50;
    public const uint MAX_RANK_GIFT = 50;

    public const uint MAX_COUNT_ITEMLIST_MSG = 128;        // 物品列表信息字符最大数
    public const uint MAX_COUNT_ITEM_DESC_MSG = 128;      // 物品描述信息字符最大数

    /// <summary>
    /// 6 * 1024 = 6144; the message limit below is 2 * 1024 = 2048.
    /// </summary>
    public const uint MAX_INFOSIZE_IN_PLAYERINFO = 6 * 1024;
    public const uint MAX_INFOSIZE_IN_MESSAGE = 2 * 1024;

    public const uint MAX_LEVEL_OF_EQUIP = 60;

    /// <summary>
    /// 4 * 60 = 240, written as a bare product rather than built from TIME_LAST_MIN.
    /// </summary>
    public const uint MAX_TIME_OF_AIRSHIPATTACK = 4 * 60;

    /// <summary>
    /// One week, 604800 seconds.
    /// </summary>
    public const uint DEFAULT_TIME_OF_MAILDEL = TIME_LAST_WEEK;
    /// <summary>
    /// 15 * 86400 = 1,296,000 seconds; the message tag below is 3 * 60 = 180.
    /// </summary>
    public const uint DEFAULT_TIME_OF_ZONENEWTAG = 15 * TIME_LAST_DAY;
    public const uint DEFAULT_TIME_OF_ZONEMSGNEWTAG = 3 * TIME_LAST_MIN;
    /// <summary>
    /// 20 * 3600 = 72000 seconds.
    /// </summary>
    public const uint DEFAULT_TIME_OF_FREEBOXGET = 20 * TIME_LAST_HOUR;
    public const uint DEFAULT_TIME_OF_BIZWAIT = 10 * TIME_LAST_MIN;
    public const uint DEFAULT_TIME_OF_TIMEOUTCU = 15 * TIME_LAST_MIN;
    public const uint DEFAULT_TIME_OF_TIMEOUTSESS = 30 * TIME_LAST_MIN;
    public const uint DEFAULT_TIME_OF_TIMEOUTDBEE = TIME_LAST_HOUR;
    public const uint DEFAULT_TIME_OF_WBOSSUNBLOCK = 0;
    /// <summary>
    /// 60 + 3 = 63 seconds.
    /// </summary>
    public const uint DEFAULT_TIME_OF_AIRSHIPFINDLOCK = 1 * TIME_LAST_MIN + 3;
    public const uint DEFAULT_TIME_OF_AIRSHIPATTACKLOCK = 30 * TIME_LAST_MIN;
    public const uint DEFAULT_TIME_OF_AIRSHIPFINISHLOCK = 30 * TIME_LAST_MIN;
    /// <summary>
    /// 48 * 3600 - 10 = 172790 seconds; the coin gain below is 10 * 60 - 10 = 590.
    /// </summary>
    public const uint DEFAULT_TIME_OF_BOXMONEYGAIN = 48 * TIME_LAST_HOUR - 10;
    public const uint DEFAULT_TIME_OF_BOXCOINGAIN = 10 * TIME_LAST_MIN - 10;

    public const uint DEFAULT_NUMBER_OF_SERVER = 1;
    public const uint DEFAULT_POWERFILTER_OF_WEAPON = 60;
    public const uint DEFAULT_POWERFILTER_OF_ARMOR = 20;

    public const uint DEFAULT_ENERGY_STEP = 1;
    /// <summary>
    /// 5 * 60 = 300 seconds.
    /// </summary>
    public const uint DEFAULT_ENERGY_TIME = 5 * TIME_LAST_MIN;
    public const uint DEFAULT_ENERGY_FRIEND_SEND = 3;

    public const uint DEFAULT_RCARD_STEP = 1;
    /// <summary>
    /// 120 * 60 = 7200 seconds, two hours.
    /// </summary>
    public const uint DEFAULT_RCARD_TIME = 120 * TIME_LAST_MIN;

    public const uint DEFAULT_MONTHCARD_DAY = 30;

    public const uint DEFAULT_COSTCOIN_OF_AIRSHIPFIND = 50;
    public const uint DEFAULT_COSTCOIN_OF_AIRSHIPASK = 50;

    public const uint DEFAULT_COSTCOIN_OF_QUESTPLAYER = 20;
    /// <summary>
    /// Three tiers that each double the previous: 5, 10, 20. The OUTREVI costs below do the same:
    /// 10, 20, 40.
    /// </summary>
    public const uint DEFAULT_COSTMONEY_OF_QUESTPLAYER1 = 5;
    public const uint DEFAULT_COSTMONEY_OF_QUESTPLAYER2 = 10;
    public const uint DEFAULT_COSTMONEY_OF_QUESTPLAYER3 = 20;
    public const uint DEFAULT_COSTMONEY_OUTREVI1 = 10;
    public const uint DEFAULT_COSTMONEY_OUTREVI2 = 20;
    public const uint DEFAULT_COSTMONEY_OUTREVI3 = 40;

    public const uint DEFAULT_COSTMONEY_OF_WBOSSUNBLOCK = 20;

    public const uint DEFAULT_COSTMONEY_OF_SIGNREP = 20;

    public const uint DEFAULT_ARENA_OF_FIGHT_SHOWCOUNT = 3;
    public const uint DEFAULT_ARENA_OF_DAY_CHANCE = 5;
    public const uint MAX_ARENA_OF_AWARD_MAXNUM = 100000;   //竞技场战斗奖励上限，客制化表

    //DEVIDE 裝備分解獲得經幣
    public const uint DEFAULT_EQUIP_DISASS_COST_COIN = 10000;
    //最大活躍度
    public const uint DEFAULT_MAX_ACTIVITY_POINT = 100;
    
    public const uint DEFAULT_DAYSHOP_REFRESH = 3;

    //装备加成替代武器伤害系数
    public const uint DEFAULT_EQUIPADD_HURTRATIO = 10;
    //猎人赏金天工造物的次数
    public const uint DEFAULT_DAYHUNTING_REFRESH = 3;
    
    // 装备经验
    public const uint BASE_EXP_OF_WEAPON = 400; //武器 400
    public const uint COEF_OF_WEAPON_EXP = 8000; //武器 8000

    public const uint MONEY_OF_SHELL_ITEM = 300; //炮弹的经验

    public const uint OPEN_NUM_OF_CDKEY = 3;

    public const uint SWITCH_VIP = 1;
    public const uint SWITCH_CDKEY = 2;

    //DEVIDE 客制化，防溢出
    public const uint MAX_LEN_OF_TEAMREVIGRADE = 20; //修整界面。人物名字最大长度

    //DEVIDE 默认竞技场积分1000分
    public const uint DEFAULT_ARENA_OF_RANKVALUE = 1000;

    //房间文件编号上限
    public const uint MAX_NUM_OF_ROOMSIZE = 2000;

    //房间成员上限
    public const uint MAX_SIZE_OF_ROOMMEMBER = 8;
}
