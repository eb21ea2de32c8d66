/*
 * Adds up elapsed wall-clock milliseconds per tag and collects timestamped text lines in static
 * collections, then prints both as Unity warnings. Start marks when a tag's clock begins. Each
 * Pause adds the time since the last Start or Pause to that tag's total and restarts its clock.
 * Output prints both collections, and Clear empties everything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

public class PerfTool
{
    static Dictionary<string, double> mTimeDic = new Dictionary<string, double>();

    static Dictionary<string, DateTime> mStartTimeDic = new Dictionary<string, DateTime>();
    static List<string> mContents = new List<string>();

    public static void Start(string tag)
    {
        if (mStartTimeDic.ContainsKey(tag))
            mStartTimeDic[tag] = DateTime.Now;
        else
            mStartTimeDic.Add(tag, DateTime.Now);
    }

    public static void Log(string content)
    {
        string str = string.Format("[{0},{1}]",
             DateTime.Now.ToString("yyyyMMdd_HH:mm:ss.fff"), content);
        mContents.Add(str);
    }

    public static void Pause(string tag)
    {
        // A Pause for a tag that was never started is ignored.
        if (mStartTimeDic.ContainsKey(tag))
        {
            // Resetting the start time means repeated Pause calls without a new Start measure
            // consecutive intervals. For example, Start at 0 ms, then Pause at 30 and at 50, gives
            // a total of 50.
            TimeSpan ts = DateTime.Now - mStartTimeDic[tag];
            double t = ts.TotalMilliseconds;
            mStartTimeDic[tag] = DateTime.Now;
            if (mTimeDic.ContainsKey(tag))
                mTimeDic[tag] += t;
            else
                mTimeDic.Add(tag, t);
        }
    }

    public static void Clear()
    {
        mTimeDic.Clear();
        mStartTimeDic.Clear();
        mContents.Clear();
    }

    public static void Output()
    {
        if (mTimeDic.Count > 0)
        {
            UnityEngine.Debug.LogWarning(string.Format("time tag result"));
            foreach (var kvp in mTimeDic)
            {
                UnityEngine.Debug.LogWarning(string.Format("[{0},{1}]", kvp.Key, kvp.Value));
            }
            UnityEngine.Debug.LogWarning(string.Format("time tag result end"));
        }

        if (mContents.Count > 0)
        {
            UnityEngine.Debug.LogWarning(string.Format("time content result"));
            foreach (string content in mContents)
            {
                UnityEngine.Debug.LogWarning(content);
            }
            UnityEngine.Debug.LogWarning(string.Format("time content result end"));
        }
    }
}
