/*
 * Converts second counts into readable duration strings and moves between Unix seconds, DateTime
 * values and a server clock estimate. SecondToString and SecondToStringNoDay split a count into
 * days, hours, minutes and seconds, then pick a format from a TimeLanguage (colon symbols or
 * Chinese unit characters) and a TimePrecision. The server clock is the local UTC clock plus one
 * static offset in 100-ns ticks. CalibrateServerTimeNow or CalibrateServerTimeByLocalMachine sets
 * that offset, and every Server method reads it, so server values match the local clock until a
 * calibration runs.
 */
using UnityEngine;
using System;

public class DateTimeUtil
{
    /// <summary>
    /// The aliases share underlying values with Symbol or Character, and the formatters compare
    /// with ==, so an alias picks the same branch as the member it equals.
    /// </summary>
    public enum TimeLanguage
    {
        Symbol,
        Character,
        CHINESE = Character,
        Chinese = Character,
        Ch = Character,
        Class = Symbol
    }

    /// <summary>
    /// Minute precision prints numbers without zero padding. Second and Mutant pad to two digits.
    /// Below a day Mutant formats exactly like Second, and with days it drops the seconds.
    /// </summary>
    public enum TimePrecision
    {
        Minute,
        Second,
        Mutant,
        SECOND = Second,
        MMSS = Second
    }

    /// <summary>
    /// Offset of server time from local UTC time, in 100-ns ticks (server minus client). It is
    /// shared by all callers and is 0 until a calibration sets it.
    /// </summary>
    private static long mServerDeltaTime100NS;
    // UnixTime2UTCTime
    // UnixTime2LocalTime

    // 上面的都是 秒
    // Time2UnixTime_DefaultUTC
    // Time2UnixTime_DefaultLocal

    // Time2ServerUnixTime_DefaultUTC
    // Time2ServerUnixTime_DefaultLocal
    // 获取服务器的GetServerUTCTimeNow
    // GetServerLocalTimeNow
    // GetServerUnixTimeNow

    public static string SecondToString(uint sec, TimeLanguage language, TimePrecision precision)
    {
        string result = string.Empty;
        uint totalSecond = sec;
        uint day = 0;
        // Hours are split into days only past 23. Minutes and seconds then come from what remains
        // after whole days and hours, e.g. 90061 s gives 25 h, so day 1, hour 1, remainder 61,
        // minute 1, second 1.
        uint hour = totalSecond / 3600;
        if (hour > 23)
        {
            //get Day;
            day = hour / 24;
            hour = hour % 24;
        }
        // The product fits in uint because day is at most uint.MaxValue / 86400.
        uint SecondByDay = day * 3600 * 24;
        uint SecondByHour = hour * 3600;
        uint minute = (totalSecond - (SecondByDay + SecondByHour)) / 60;
        uint second = totalSecond - (SecondByDay + SecondByHour) - minute * 60;

        // The largest nonzero unit picks the layout. With days and Second precision, 90061 s gives
        // "1:01:01:01" or "1天01小时01分01秒".
        if (day > 0)
        {
            //step 1 generate different time str
            if (TimePrecision.Minute == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1}:{2}", day, hour, minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}天{1}小时{2}分", day, hour, minute);
                }
            }
            else if (TimePrecision.Second == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}:{3:00}", day, hour, minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}天{1:00}小时{2:00}分{3:00}秒", day, hour, minute, second);
                }
            }
            else if (TimePrecision.Mutant == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}", day, hour, minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}天{1:00}小时{2:00}分", day, hour, minute);
                }
            }
        }
        else if (hour > 0)
        {
            if (TimePrecision.Minute == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1}", hour, minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1}分", hour, minute);
                }
            }
            else if (TimePrecision.Second == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1:00}分{2:00}秒", hour, minute, second);
                }
            }
            else if (TimePrecision.Mutant == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1:00}分{2:00}秒", hour, minute, second);
                }
            }
        }
        else
        {
            // Under an hour, Minute precision shows only whole minutes, so 59 s gives "0" or "0分".
            if (TimePrecision.Minute == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}", minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分", minute);
                }
            }
            else if (TimePrecision.Second == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}", minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分{1:00}秒", minute, second);
                }
            }
            else if (TimePrecision.Mutant == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}", minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分{1:00}秒", minute, second);
                }
            }
        }
        // Stays empty if language matches neither Symbol nor Character.
        return result;
    }

    //-------------------------------------------------------------------------
    public static string SecondToStringNoDay(uint sec, TimeLanguage language, TimePrecision precision)
    {
        string result = string.Empty;
        uint totalSecond = sec;
        uint day = 0;
        uint hour = totalSecond / 3600;
        if (hour > 23)
        {
            //get Day;
            day = hour / 24;
            hour = hour % 24;
        }
        uint SecondByDay = day * 3600 * 24;
        uint SecondByHour = hour * 3600;
        uint minute = (totalSecond - (SecondByDay + SecondByHour)) / 60;
        uint second = totalSecond - (SecondByDay + SecondByHour) - minute * 60;
        // Replaces the day-split hour with total hours, so days fold into hours: 90061 s gives
        // "25:01:01" with Second precision. Minute and second are unchanged because the remainder
        // is the same.
        hour = totalSecond / 3600;

        if (hour > 0)
        {
            if (TimePrecision.Minute == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1}", hour, minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1}分", hour, minute);
                }
            }
            else if (TimePrecision.Second == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1:00}分{2:00}秒", hour, minute, second);
                }
            }
            else if (TimePrecision.Mutant == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}:{2:00}", hour, minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}小时{1:00}分{2:00}秒", hour, minute, second);
                }
            }
        }
        else
        {
            if (TimePrecision.Minute == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}", minute);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分", minute);
                }
            }
            else if (TimePrecision.Second == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}", minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分{1:00}秒", minute, second);
                }
            }
            else if (TimePrecision.Mutant == precision)
            {
                if (TimeLanguage.Symbol == language)
                {
                    result = string.Format("{0}:{1:00}", minute, second);
                }
                else if (TimeLanguage.Character == language)
                {
                    result = string.Format("{0}分{1:00}秒", minute, second);
                }
            }
        }
        return result;
    }

    //-------------------------------------------------------------------------
    public static string SecondToString(int sec, TimeLanguage language, TimePrecision precision)
    {
        // The cast runs unchecked by default, so a negative int becomes a large uint and formats
        // as a long duration.
        return SecondToString((uint)sec, language, precision);
    }

    public static string SecondToStringNoDay(int sec, TimeLanguage language, TimePrecision precision)
    {
        return SecondToStringNoDay((uint)sec, language, precision);
    }


    //---------------------------------------------------------------------------
    // 以本机时间为基准 同步服务器时间
    public static void CalibrateServerTimeByLocalMachine()
    {
        // A zero offset makes every Server method return plain local-clock values.
        mServerDeltaTime100NS = 0;
    }

    public static void CalibrateServerTimeNow(long unixTimeByMS)
    {
        // 客户端是100纳秒，ms是毫秒，1MS=10000个100纳秒
        mServerDeltaTime100NS = unixTimeByMS * 10000 - (DateTime.UtcNow.ToFileTimeUtc() - 116444736000000000);
        // UTC时间 = 1601年到现在的 100纳秒 - 从1601年到1970年的据现在的差值(((1970-1601)*365+89)*24*3600*1000)*10000
    }

    //unixTime单位时间 秒
    public static DateTime UnixTime2UTCTime(long unixTime)
    {
        DateTime utc = new DateTime(1970, 01, 01, 0, 0, 0, 0, DateTimeKind.Utc);
        // Seconds become ticks (10,000,000 per second) and are added to the UTC epoch, so the
        // result has Kind Utc.
        TimeSpan ts = new TimeSpan(unixTime * TimeSpan.TicksPerSecond);
        return utc.Add(ts);
    }

    //两个unixTime的差值（秒）转为TimeSpan
    public static TimeSpan UnixTimeDelta2TimeSpan(long delta)
    {
        return new TimeSpan(delta * TimeSpan.TicksPerSecond);
    }

    //系统默认为UTC时钟，这个接口就是UTC可以
    //具体的逻辑 1 取当前时间和1970年的差值，然后将这个差值简单的换算(时间单位变为秒)为UnixTime
    public static long Time2UnixTime_DefaultUTC(DateTime time)
    {
        // ToFileTimeUtc treats an Unspecified Kind as UTC. Integer division truncates toward zero,
        // so sub-second parts are dropped.
        long utcTime = (time.ToFileTimeUtc() - 116444736000000000) / 10000000;
        return utcTime;
    }

    //系统默认为UTC时钟，这个接口就是UTC可以
    //具体的逻辑 1 取当前时间和1970年的差值，然后将这个差值简单的换算(时间单位变为秒)为UnixTime
    public static long Time2UnixTime_DefaultLocal(DateTime time)
    {
        // ToFileTime converts from local time first, so an Unspecified Kind is read as local. The
        // result is still Unix seconds measured in UTC.
        return (time.ToFileTime() - 116444736000000000) / 10000000;
    }

    //系统默认为UTC时钟，这个接口就是UTC可以
    //具体的逻辑 1 取当前时间和1970年的差值，然后将这个差值简单的换算(时间单位变为秒)为UnixTime
    public static long Time2ServerUnixTime_DefaultUTC(DateTime time)
    {
        // Adds the server offset before truncating to seconds, so a local DateTime is turned into
        // the server's Unix time.
        long serverTime = (time.ToFileTimeUtc() - 116444736000000000 + mServerDeltaTime100NS) / 10000000;
        return serverTime;
    }

    //系统默认为UTC时钟，这个接口就是UTC可以
    //具体的逻辑 1 取当前时间和1970年的差值，然后将这个差值简单的换算(时间单位变为秒)为UnixTime
    public static long Time2ServerUnixTime_DefaultLocal(DateTime time)
    {
        long serverTime = (time.ToFileTime() - 116444736000000000 + mServerDeltaTime100NS) / 10000000;
        return serverTime;
    }
    //unixTime单位时间 秒
    public static DateTime UnixTime2LocalTime(long unixTime)
    {
        // Converts through the UTC result with the machine's current time zone.
        return TimeZone.CurrentTimeZone.ToLocalTime(UnixTime2UTCTime(unixTime));
    }

    public static DateTime GetServerUTCTimeNow()
    {
        TimeSpan ts = new TimeSpan(mServerDeltaTime100NS);
        // Shifts the real UTC now by the calibrated offset. The Kind stays Utc.
        return DateTime.UtcNow.Add(ts);
    }

    public static DateTime GetServerLocalTimeNow()
    {
        DateTime serverUTCNow = GetServerUTCTimeNow();
        return TimeZone.CurrentTimeZone.ToLocalTime(serverUTCNow);
    }

    public static long GetServerUnixTimeNow()
    {
        // Same arithmetic as Time2ServerUnixTime_DefaultUTC applied to the current UTC time.
        return (DateTime.UtcNow.ToFileTimeUtc() - 116444736000000000 + mServerDeltaTime100NS) / 10000000;
    }

    public static long GetServerUnixTiemNowBymillisecond()
    {
        // Dividing by 10000 instead of 10000000 yields milliseconds rather than seconds.
        return (DateTime.UtcNow.ToFileTimeUtc() - 116444736000000000 + mServerDeltaTime100NS) / 10000;
    }
}
