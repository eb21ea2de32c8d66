using System;
using System.Diagnostics;

public class Log
{
    private static LogType mLogLevel =
#if _LOG_DEBUG
        LogType.kLogDebug;
#elif _LOG_INFO
        LogType.kLogInfo;
#elif _LOG_ERROR
        LogType.kLogError;
#else
        LogType.kLogError;
#endif

    public static LogType LogLevel
    {
        get { return mLogLevel; }
    }

    public static void NextLogType()
    {
        mLogLevel = (LogType) ((int) mLogLevel + 1);
        if ((int)mLogLevel > (int)LogType.kLogMax)
            mLogLevel = LogType.kLogError;
    }

    private static void Print(LogType type, string msg, UnityEngine.Object context = null)
    {
        if (type > mLogLevel)
            return;

        string str = string.Format("[{0},{1}]:{2}",
            DateTime.Now.ToString("yyyyMMdd_HH:mm:ss.fff"), type, msg);

        if (type == LogType.kLogError)
        {
            if (context == null)
                UnityEngine.Debug.LogError(str);
            else
                UnityEngine.Debug.LogError(str, context);
        }
        else if (type == LogType.kLogInfo)
        {
            if (context == null)
                UnityEngine.Debug.Log(str);
            else
                UnityEngine.Debug.Log(str, context);
        }
        else if (type == LogType.kLogDebug)
        {
            if (context == null)
                UnityEngine.Debug.Log(str);
            else
                UnityEngine.Debug.Log(str, context);
        }
    }

    [Conditional("_LOG_ERROR"), Conditional("_LOG_INFO"), Conditional("_LOG_DEBUG")]
    public static void Error(string msg)
    {
        Print(LogType.kLogError, msg);
    }

    [Conditional("_LOG_ERROR"), Conditional("_LOG_INFO"), Conditional("_LOG_DEBUG")]
    public static void Error(string msg, UnityEngine.Object context)
    {
        Print(LogType.kLogError, msg, context);
    }

    [Conditional("_LOG_INFO"), Conditional("_LOG_DEBUG")]
    public static void Info(string msg)
    {
        Print(LogType.kLogInfo, msg);
    }

    [Conditional("_LOG_INFO"), Conditional("_LOG_DEBUG")]
    public static void Info(string msg, UnityEngine.Object context)
    {
        Print(LogType.kLogInfo, msg, context);
    }

    [Conditional("_LOG_DEBUG")]
    public static void Debug(string msg)
    {
        Print(LogType.kLogDebug, msg);
    }

    [Conditional("_LOG_DEBUG")]
    public static void Debug(string msg, UnityEngine.Object context)
    {
        Print(LogType.kLogDebug, msg, context);
    }

    public static void DumpCallstack()
    {
        StackTrace st = new StackTrace(true);
        StackFrame[] frames = st.GetFrames();
        for (int i = 0; i < frames.Length; i++)
        {
            StackFrame frame = frames[i];
            UnityEngine.Debug.Log("[" + frame.GetFileName() + "]:" + frame.GetMethod() + ":" + frame.GetFileLineNumber());
        }
    }
}
