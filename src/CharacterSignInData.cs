/*
 * Keeps the character's sign-in state: days signed this month, catch-up sign-ins used, whether
 * today is signed, and a bit mask of the cumulative rewards taken. UpdateSignInData loads the
 * state from the server. Two static reply handlers, registered by the first instance created,
 * change the state of the current GameContext instance and refresh the sign-in panels.
 */
using System;
using UnityEngine;
using Network;
using Gameplay;

public class CharacterSignInData
{
    /// <summary>
    /// Bit 0 is set by SignToday.
    /// </summary>
    private uint mSigninBit; //记录每日签到情况
    private ushort mOpenBoxNumCoin;
    private ushort mOpenBoxNummoney;
    private uint monthSignBits; //记录月签到情况

    private uint monthLastSignTime; //上次月签到时间,一般没用

    private uint getLastSignTime; //上次领取完时间,一般没用

    public CharacterSignInData()
    {
        // Static guard, so the replies are registered once however many instances are created.
        if (!sRepliesRegistered)
        {
            sRepliesRegistered = true;
            NetworkDispatcher.GetInstance().Register<ZoneDetailPacket>(OnMonthSignIn);
            NetworkDispatcher.GetInstance().Register<PlayerSignStatePacket>(OnSumSignIn);
        }
    }

    private static bool sRepliesRegistered;

    /// <summary>
    /// Today was signed: ZoneId is the day signed, Level the days signed this month, PlayerUlidList
    /// the items given. The sign-in panel shows the days and the get panel the reward.
    /// </summary>
    public static void OnMonthSignIn(ZoneDetailPacket packet)
    {
        CharacterSignInData data = GameContext<CharacterSignInData>.instance;
        if (data == null)
        {
            return;
        }
        data.mSignDays = packet.Level;
        data.mTodaySigned = true;
        data.SignToday();
        BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().Refresh();
        BehaviourLocator<SignInGetPanel, SignInGetBhvr>.GetInstance().ShowMonthSignIn(packet);
    }

    /// <summary>
    /// The reward for a number of signed days was taken: Day is that number.
    /// </summary>
    public static void OnSumSignIn(PlayerSignStatePacket packet)
    {
        CharacterSignInData data = GameContext<CharacterSignInData>.instance;
        if (data == null)
        {
            return;
        }
        // The bit index is the day count itself. For example, Day 7 sets bit 7; C# masks the shift
        // to 0..31, so Day 32 sets bit 0.
        data.sumSignBits |= 1u << packet.Day;
        BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().Refresh();
        BehaviourLocator<SignInGetPanel, SignInGetBhvr>.GetInstance().ShowSumSignIn();
    }


    private uint mSignDays; //签到天数

    //收宝箱
    private uint mFixSignInTimes;

    private bool mTodaySigned;
    private uint sumSignBits;

    /// <summary>
    /// Seven catch-up sign-ins minus those used. For example, 2 used leaves 5; more than 7 used
    /// wraps the uint to a very large value.
    /// </summary>
    public uint GetRestFixSignInTimes()
    {
        return 7u - mFixSignInTimes;
    }

    public uint GetFixSignInTimes()
    {
        return mFixSignInTimes;
    }

    /// <summary>
    /// Replaces all four values from the server node.
    /// </summary>
    public void UpdateSignInData(SPlayerInfoSignInData data)
    {
        mSignDays = data.mCountMth;
        mFixSignInTimes = data.mCountRep;
        mTodaySigned = data.mToday > 0;
        sumSignBits = data.mStateSum;
    }
    
    public uint SignedDays
    {
        get => mSignDays;
        set => mSignDays = value;
    }
    
    public bool IsSumSignInAvailable(uint days)
    {
        return SignedDays >= days;
    }

    /// <summary>
    /// Logs an error for a day below 1 but still reads bit day, the same index OnSumSignIn sets.
    /// </summary>
    public bool IsSumSignGotten(int day)
    {
        if (day < 1)
        {
            Debug.LogError("input error");
        }

        return ((sumSignBits >> (day)) & 0x01) > 0;
    }


    /// <summary>
    /// Month rewards follow from the count of days signed, not from a bit mask.
    /// </summary>
    public bool IsMonthSignGotten(int day)
    {
        return (mSignDays >= (uint) day) ? true : false;
    }


    public bool IsTodaySigned()
    {
        return mTodaySigned;
    }

    //每天的24:00清除签到记录
    private bool IsTodaySigned(uint signTime)
    {
        var current = DateTimeUtil.GetServerLocalTimeNow();
        var t = new DateTime(current.Year, current.Month, current.Day, 0, 0, 00);
        var t_next = DateTimeUtil.UnixTime2LocalTime((uint) (t.Second - 1));

        if (current >= t)
        {
            if (DateTimeUtil.UnixTime2LocalTime(signTime) < t)
            {
                return true;
            }

            return false;
        }

        if (DateTimeUtil.UnixTime2LocalTime(signTime) < t_next)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stored as ushort, so values above 65535 are truncated.
    /// </summary>
    public uint CoinOpenedNumber
    {
        get => mOpenBoxNumCoin;
        set => mOpenBoxNumCoin = (ushort) value;
    }

    public uint MoneyOpenedNumber
    {
        get => mOpenBoxNummoney;
        set => mOpenBoxNummoney = (ushort) value;
    }

    public void SignToday()
    {
        mSigninBit |= 1;
    }


    /// <summary>
    /// Asks the server for fresh sign-in info for the new day.
    /// </summary>
    public void OverDay()
    {
        ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.Signin, 0);
    }

    public uint GetSiginedDays()
    {
        return SignedDays;
    }
}
