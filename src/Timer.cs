using System.Collections.Generic;

/// <summary>
/// A level timer: once started it counts game time up from zero. A listener registered for a time
/// is called whenever the count passes that time again (at time, 2*time, ...) until it returns true.
/// </summary>
public class Timer
{
    private class Listener
    {
        public float mTime;
        public float mDue;
        public NotifyTimer mNotify;
    }

    public int mTimerId = 0;
    public bool mStart = false;
    private float mTimeValue = 0f;
    private List<Listener> mListeners = new List<Listener>();

    public Timer()
    {
    }

    /// <summary>
    /// Seconds counted since the timer was started (or last cleared).
    /// </summary>
    public float TimeValue
    {
        get { return mTimeValue; }
    }

    public void Regist(float time, NotifyTimer notify)
    {
        Listener listener = new Listener();
        listener.mTime = time;
        listener.mDue = mTimeValue + time;
        listener.mNotify = notify;
        mListeners.Add(listener);
    }

    /// <summary>
    /// Counts the frame's game time while started and calls the listeners that are due.
    /// </summary>
    public void Tick()
    {
        if (!mStart)
            return;
        Advance(Gameplay.TimeSource.GetDeltaTime(false));
    }

    /// <summary>
    /// Runs the count on to the latest time a listener waits for, so every listener fires now.
    /// </summary>
    public void SpeedToEnd()
    {
        float end = mTimeValue;
        foreach (Listener listener in mListeners)
        {
            if (listener.mDue > end)
                end = listener.mDue;
        }
        Advance(end - mTimeValue);
    }

    /// <summary>
    /// Sets the count back to zero; the listeners wait their full time again.
    /// </summary>
    public void ClearValue()
    {
        mTimeValue = 0f;
        foreach (Listener listener in mListeners)
        {
            listener.mDue = listener.mTime;
        }
    }

    private void Advance(float delta)
    {
        mTimeValue += delta;
        foreach (Listener listener in mListeners.ToArray())
        {
            if (mTimeValue >= listener.mDue)
            {
                if (listener.mNotify())
                {
                    mListeners.Remove(listener);
                }
                else
                {
                    listener.mDue += listener.mTime > 0f ? listener.mTime : delta;
                }
            }
        }
    }

    /// <summary>
    /// Game seconds of the current frame.
    /// </summary>
    public static float FrameDeltaTime
    {
        get { return Gameplay.TimeSource.GetDeltaTime(false); }
    }

    /// <summary>
    /// Real seconds since the game started.
    /// </summary>
    public static float GetSystemTimeSinceGameStart()
    {
        return Gameplay.TimeSource.GetTime(true);
    }
}
