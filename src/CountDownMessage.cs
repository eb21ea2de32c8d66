/*
 * Shows a per-second countdown message in one of the game's message windows, and keeps every
 * running countdown in a static list so it can be stopped by id. Init hooks NotifyTimer into a
 * SecTimer, optionally subscribes to map-load completion, and adds the instance to the list. Each
 * tick lowers mTime by one second and redraws it. Reaching zero, a map load or StopById ends the
 * countdown through Stop, which undoes those registrations. Fill the fields before calling Init,
 * because Init reads mStopWhenLoadMap to decide whether to subscribe.
 */
using System.Collections.Generic;
using Gameplay;

public class CountDownMessage
{
    public int mId;
    public GameMessage.MessagePos mPos;
    public float mTime;
    public string mMessage;
    public UnityEngine.Color mColor;
    public int mFontIndex;
    public bool mStopWhenLoadMap;
    
    /// <summary>
    /// Cleared by OnMapLoadFinish or Stop; the next NotifyTimer call then finishes the stop and
    /// returns true.
    /// </summary>
    private bool mRuning;
    public CountDownMessage()
    {
        mRuning = false;
    }

    private static System.Collections.Generic.List<CountDownMessage> mStaticList = new List<CountDownMessage>();

    private static void Add(CountDownMessage m)
    {
        mStaticList.Add(m);
    }

    private static void Remove(CountDownMessage m)
    {
        mStaticList.Remove(m);
    }

    public static void StopById(int id)
    {
        // Breaking right after Stop matters because Stop removes the entry from this list while it
        // is being enumerated; only the first message with the given id is stopped.
        foreach (CountDownMessage data in mStaticList)
        {
            if (data.mId == id)
            {
                data.Stop();
                break;
            }
        }
    }

    public void Init(SecTimer timer)
    {
        mRuning = true;
        timer.Regist(NotifyTimer);
        if (mStopWhenLoadMap)
        {
            GameFlow.GetEventSystem().Register<LocalGame.Event.OnMapLoadFinish>(OnMapLoadFinish);
        }
        Add(this);
    }

    public void Show()
    {
        // The cast truncates toward zero, so -0.5 still passes as 0 and only values at or below -1
        // are skipped.
        if ((int)mTime < 0)
        {
            return;
        }

        CSVData.MessageInfo info = new CSVData.MessageInfo();
        // mMessage is a format string whose {0} receives the whole seconds left, e.g. an mTime of
        // 14.6 shows 14.
        info.Param1 = string.Format(mMessage, (int)mTime);
        if (GameMessage.MessagePos.TargetShowWin == mPos)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {
                info.FontIndex = mFontIndex;
                win.ShowTargetMsg(info, null, true);
            }
        }
        else if (GameMessage.MessagePos.ImportantShowWin == mPos)
        {
            var win = BehaviourLocator<ImportantShowWindow, UISystem.ImportantShowBhvr>.GetInstance();
            if (win != null)
            {
                info.Color = mColor;
                win.ShowImportantMsg(info, null);
            }
        }
        else if (GameMessage.MessagePos.SystemShowWin == mPos)
        {
            var win = BehaviourLocator<SystemShowPanel, UISystem.SystemShowBhvr>.GetInstance();
            if (win != null)
            {
                // This window gets only the formatted text; colour and font index are not passed.
                win.ShowSystemMsg(info.Param1, 10);
            }
        }
        else if (GameMessage.MessagePos.StaticTargetShow == mPos)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {
                info.FontIndex = mFontIndex;
                win.ShowTargetMsg(info, null, true);
            }
        }
    }

    bool NotifyTimer()
    {
        if (mRuning)
        {
            // Example: starting at 3.0, the ticks show 2, 1 and 0, and the tick that shows 0 also
            // stops the countdown.
            mTime -= 1.0f;
            Show();
            if ((int)mTime <= 0)
            {
                Stop();
                return true;
            }            
            return false;
        }
        else
        {
            Stop();
            return true;
        }
    }

    private void OnMapLoadFinish(GameBase.LevelInfo levelInfo)
    {
        if (mStopWhenLoadMap)
        {
            mRuning = false;
        }
    }

    public void Stop()
    {
        mRuning = false;
        if (mStopWhenLoadMap)
        {
            GameFlow.GetEventSystem().Unregister<LocalGame.Event.OnMapLoadFinish>(OnMapLoadFinish);
        }
        Remove(this);

        // Only for StaticTargetShow is the target panel's message closed here; other positions are
        // left as they were.
        if (GameMessage.MessagePos.StaticTargetShow == mPos)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {
                win.CloseMsg();
            }
        }

    }

}
