/*
 * Routes configured game messages by id. ReceiveMessage looks up the message row and rejects types
 * outside the MessageType range. It sends countdown messages to ShowCountDownMessage and every
 * other type to ShowStaticMessage, then plays the row's UI sound if it has one. ClearMessage
 * removes a message by id, stopping countdowns or closing the static target panel. One shared
 * SecTimer, created in the static constructor, drives all countdowns and advances only when Tick
 * is called.
 */
using GameBase;
using Gameplay;
using UnityEngine;

public class GameMessage
{
    public enum MessageType
    {
        /// <summary>
        /// Begin and End are bounds for range checks, not real types; valid values are 0 to 3.
        /// </summary>
        Begin = -1,

        PureText = 0,
        CountDownText = 1,
        CounterValueText = 2,
        ProgramParamText = 3,

        End = 4
    }

    public enum MessagePos
    {
        Begin = -1,
        TargetShowWin = 0,
        ImportantShowWin = 1,
        SystemShowWin = 2,
        StaticTargetShow = 3,
        HintShow = 4,
        TaskTargetShowWin = 5,
        End = 6
    }

    public static class EGameMsgType
    {
        public const int GCM_LIFETIMER_ALERT = 12;     // 公共场景滞留超时剩余2分钟提醒
        public const int GCM_LIFETIMER_WARNING = 13;     // 公共场景滞留超时剩余1分钟提醒
    }

    private static SecTimer mSecTimer;
    static GameMessage()
    {
        mSecTimer = new SecTimer();
        mSecTimer.mStart = true;
    }

    /// <summary>
    /// HintShow and any position outside those listed show nothing here.
    /// </summary>
    static void ShowStaticMessage(CSVData.MessageInfo data, params object[] param)
    {
        if (data.Pos == (int)MessagePos.TargetShowWin)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {                    
                win.ShowTargetMsg(data, param, false);
            }
        }
        else if (data.Pos == (int)MessagePos.ImportantShowWin)
        {
            var win = BehaviourLocator<ImportantShowWindow, UISystem.ImportantShowBhvr>.GetInstance();
            if (win != null)
            {
                win.ShowImportantMsg(data, param, 8f);
            }
        }
        else if (data.Pos == (int)MessagePos.SystemShowWin)
        {
            var win = BehaviourLocator<SystemShowPanel, UISystem.SystemShowBhvr>.GetInstance();
            if (win != null)
            {
                win.ShowSystemMsg(data.Param1, 10, 2);
            }
        }
        else if (data.Pos == (int)MessagePos.StaticTargetShow)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {
                win.ShowTargetMsg(data, param, true);
            }
        }
        else if (data.Pos == (int)MessagePos.TaskTargetShowWin)
        {
            var win = BehaviourLocator<TaskTargetShowView, UISystem.TaskTargetShowBhvr>.GetInstance();
            if (win != null)
            {
                win.ShowAsync(data, param);
            }
        }
    }

    static void ClearStaticMessage(MessagePos pos)
    {
        if (MessagePos.StaticTargetShow == pos)
        {
            var win = BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>.GetInstance();
            if (win != null)
            {
                win.CloseMsg();
            }
        }
    }

    static void ShowCountDownMessage(CSVData.MessageInfo data, params object[] param)
    {
        // With no game mode there is no timer host, so no countdown is created.
        if (GameFlow.GetInstance().GetGameMode() == null)
        {
            return;
        }
        int timerId = data.Param2;
        float totalTime = data.Param3;
        Timer timer = GameFlow.GetInstance().GetGameMode().TimerHost.GetTimer(timerId);
        if (timer == null)
        {
            return;
        }
        // Param2 names the game-mode timer and Param3 the total seconds; e.g. a total of 60 with a
        // TimeValue of 45 starts the countdown at 15.
        float remainTime = totalTime - timer.TimeValue;

        CountDownMessage countDown = new CountDownMessage();
        countDown.mId = data.Id;
        countDown.mPos = (GameMessage.MessagePos)data.Pos;
        countDown.mColor = data.Color;
        countDown.mFontIndex = data.FontIndex;
        countDown.mMessage = data.Param1;
        countDown.mTime = remainTime;
        // A Param4 of 1 makes the countdown stop on the next map load.
        countDown.mStopWhenLoadMap = (data.Param4 == 1);
        // Init comes first so the instance is registered on the shared timer before its first Show
        // draws the starting value.
        countDown.Init(mSecTimer);
        countDown.Show();
    }

    public static void ReceiveMessage(int id, params object[] param)
    {
        CSVData.MessageInfo data = CSVData.MessageData.Instance.GetMessageInfoById(id);
        if (data == null)
        {
            return;
        }

        //如果type超出范围则说明配置表中有问题
        if (data.Type <= (int)MessageType.Begin || data.Type >= (int)MessageType.End)
        {
            return;
        }

        // Only types 0 to 3 reach this cast; the check above drops anything else.
        MessageType type = (GameMessage.MessageType)data.Type;

        #region 根据Type执行相应的分支
        if (type == MessageType.CountDownText)
        {
            ShowCountDownMessage(data, param);
        }
        else
        {
            ShowStaticMessage(data, param);
        }
        #endregion

        // 播报提示音
        if (data.UISoundType > 0)
        {
            // UISoundType is cast straight to SoundType; a value of zero or less plays nothing.
            SoundType soundType = (SoundType)data.UISoundType;
            SoundDatabase.PlayUISound(BgmController.GetAudioSource(), soundType);
        }

    }

    //根据表中信息清除相对应的提示语
    public static void ClearMessage(int id)
    {
        // Reads the MessageInfo table directly, and any exception while reading the type is
        // treated as nothing to clear.
        CSVTable messageTable = CSVTableBundle.Load("MessageInfo");
        int type = (int)MessageType.Begin;
        try
        {
            type = CastUtil.ParseInt(messageTable[id]["Type"]);
        }
        catch (System.Exception)
        {
            return;
        }
        if (type <= (int)MessageType.Begin || type >= (int)MessageType.End)
        {
            return;
        }

        MessagePos pos = (MessagePos)CastUtil.ParseInt(messageTable[id]["Pos"]);

        // ProgramParamText has no clear branch, and for the text types only a StaticTargetShow
        // position is actually closed by ClearStaticMessage.
        if (MessageType.CounterValueText == (MessageType)type)
		{
			ClearStaticMessage(pos);
		}
		else if (MessageType.CountDownText == (GameMessage.MessageType)type)
		{
			CountDownMessage.StopById(id);
		}
		else if (MessageType.PureText == (GameMessage.MessageType)type)
		{
			ClearStaticMessage(pos);
		}
    }

    public static void Tick()
    {
        // Each call advances the shared timer that drives every running countdown.
        mSecTimer.Tick();
    }

}
