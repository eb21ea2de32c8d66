/*
 * Shows modal message boxes one at a time from a queue. A caller builds an Event, which holds the
 * text, the button labels, one callback and parameter per button, and an optional checkbox
 * callback, then passes it to Show. The box on screen is always the head of the queue. ShowFirst
 * fills the Bhvr with the head's text and the button row for its BoxType. OnBtnClick removes the
 * head, closes the box, runs the pressed button's callback through Event.Do and then shows the
 * next Event if the box is still closed. CloseWindow called from outside empties the whole queue.
 */
using UnityEngine;
using System.Collections.Generic;
using UISystem;
namespace Gameplay
{
    /// <summary>
    /// 新式消息弹出框界面帧
    /// </summary>
    public sealed class MessageBox : BehaviourLocator<MessageBox, MessageBoxBhvr>
    {
        /// <summary>
        /// Pending boxes in order; while the window is open, index 0 is the box on screen.
        /// </summary>
        private List<Event> eventQueue = new List<Event>();
        /// <summary>
        /// 按钮类型
        /// </summary>
        public enum BoxType
        {
            /// <summary>
            /// OK shows a single button. The two OK/cancel kinds differ only in which two-button
            /// row ShowFirst turns on.
            /// </summary>
            OK,
            OKCencel,
            /// <summary>
            /// Do answers OKCencelIgnore with three buttons, but ShowFirst treats it like OKCencel
            /// and turns on the vertical two-button row.
            /// </summary>
            OKCencelIgnore,
            OkCancelHorizontal
        }
        /// <summary>
        /// 按钮类型标识
        /// </summary>
        public enum ButtonType
        {
            /// <summary>
            /// These values double as indexes into CallBackFuncs and CallBackParams: OK is 0 and
            /// Cencel is 1. The prefab sends these ints with each click.
            /// </summary>
            OK,
            Cencel,
            /// <summary>
            /// Ignore is 2, which is past the two entries the constructors make, so Do checks the
            /// array length before using it.
            /// </summary>
            Ignore
        }
        /// <summary>
        /// 按钮回调方法
        /// </summary>
        /// <param name="param"></param>
        public delegate void MessageBoxCallBack(object param);
        /// <summary>
        /// 消息弹出框结构体数据
        /// </summary>
        public class Event
        {
            /// <summary>
            /// 按钮类型
            /// </summary>
            public BoxType BoxType;
            /// <summary>
            /// ShowText is the body of the box. A non-empty CheckText makes ShowFirst show the
            /// checkbox.
            /// </summary>
            public string ShowText;
            public string CheckText;
            /// <summary>
            /// SingleText labels the one button of an OK box. DoubleText0 and DoubleText1 label the
            /// OK and cancel buttons in the two-button rows.
            /// </summary>
            public string SingleText;
            public string DoubleText1;
            public string DoubleText0;
            //弹出框回调方法数组
            //回参为布尔类型,表示是否选中
            public MessageBoxCallBack checkBoxCallBack;
            /// <summary>
            /// Two entries indexed by ButtonType: OK at 0 and cancel at 1.
            /// </summary>
            public MessageBoxCallBack[] CallBackFuncs = new MessageBoxCallBack[2];
            //回调方法参数数组
            public object[] CallBackParams = new object[2];
            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="content">显示语言类型</param>
            /// <param name="callback">回调方法</param>
            /// <param name="callbackParam">回调方法参数集合</param>
            /// <param name="btnText">按钮显示文本</param>
            public Event(string content, MessageBoxCallBack callback,object callbackParam,string btnText = "")
            {
                // A single-button box: only the OK slot is filled, and the cancel slot stays null.
                BoxType = BoxType.OK;
                ShowText = content;
                CallBackFuncs[(int)ButtonType.OK] = callback;
                CallBackParams[(int)ButtonType.OK] = callbackParam;
                //如果按钮文本为空,则设置按钮显示文本为提示"确认
                if (!string.IsNullOrEmpty(btnText))
                {
                    SingleText = btnText;
                }
                else
                {
                    // A null or empty btnText falls back to the shared confirm text.
                    SingleText = StaticText.LoadString(StaticText.TextType.ETT_VERIFY);
                }
            }

            public Event(string content, MessageBoxCallBack callback0, MessageBoxCallBack callback1,
            object callbackParam0, object callbackParam1 = null, string doubleBtnLabel0 = "", string doubleBtnLabel1 = "")
            {
                CallBackFuncs = new MessageBoxCallBack[2];
                CallBackParams = new object[2];
                BoxType = BoxType.OKCencel;
                ShowText = content;
                CallBackFuncs[(int)ButtonType.OK] = callback0;
                CallBackParams[(int)ButtonType.OK] = callbackParam0;
                CallBackFuncs[(int)ButtonType.Cencel] = callback1;
                CallBackParams[(int)ButtonType.Cencel] = callbackParam1;
                // Each label falls back to shared text when empty: the confirm text for the OK
                // button and the cancel text for the other.
                DoubleText0 = string.IsNullOrEmpty(doubleBtnLabel0) ?
                    StaticText.LoadString(StaticText.TextType.ETT_VERIFY) : doubleBtnLabel0;
                DoubleText1 = string.IsNullOrEmpty(doubleBtnLabel1) ?
                    StaticText.LoadString(StaticText.TextType.ETT_CANCEL) : doubleBtnLabel1;
            }

            public Event(string content, MessageBoxCallBack callback0, MessageBoxCallBack callback1,
                object callbackParam0, object callbackParam1, bool horizonButton, string doubleBtnLabel0 = "", string doubleBtnLabel1 = "")
            {
                CallBackFuncs = new MessageBoxCallBack[2];
                CallBackParams = new object[2];
                // horizonButton picks the horizontal two-button row; otherwise this constructor
                // builds the same box as the one before it.
                if (horizonButton)
                {
                    BoxType = BoxType.OkCancelHorizontal;
                }
                else
                {
                    BoxType = BoxType.OKCencel;
                }
                ShowText = content;
                CallBackFuncs[(int)ButtonType.OK] = callback0;
                CallBackParams[(int)ButtonType.OK] = callbackParam0;
                CallBackFuncs[(int)ButtonType.Cencel] = callback1;
                CallBackParams[(int)ButtonType.Cencel] = callbackParam1;
                DoubleText0 = string.IsNullOrEmpty(doubleBtnLabel0) ?
                    StaticText.LoadString(StaticText.TextType.ETT_VERIFY) : doubleBtnLabel0;
                DoubleText1 = string.IsNullOrEmpty(doubleBtnLabel1) ?
                    StaticText.LoadString(StaticText.TextType.ETT_CANCEL) : doubleBtnLabel1;
            }

            /// <summary>
            /// Sets up the optional checkbox. Its text makes the box show the checkbox, and the
            /// callback receives the checked state as a bool when OK is pressed.
            /// </summary>
            public void registCheckBoxFunction(string text, MessageBoxCallBack callBack)
            {
                checkBoxCallBack = callBack;
                CheckText = text;
            }
            /// <summary>
            /// Runs the checkbox callback at most once: it is cleared after the call, so a second
            /// OK on the same Event does not fire it again.
            /// </summary>
            private void triggerCheckEvent(bool value)
            {
                if (checkBoxCallBack != null)
                {
                    checkBoxCallBack(value);
                    checkBoxCallBack = null;
                }
            }

            /// <summary>
            /// 弹出框按钮类型
            /// </summary>
            /// <param name="btnType">按钮类型</param>
            /// <param name="isCheck">是否选中</param>
            public void Do(ButtonType btnType,bool isCheck)
            {
                // In a single-button box only OK does anything; every other button value is
                // ignored.
                if (BoxType == BoxType.OK)
                {
                    //如果是一个按钮则执行和对话框按钮相关的方法
                    if (btnType == ButtonType.OK)
                    {
                        if (CallBackFuncs[(int)ButtonType.OK] != null)
                        {
                            CallBackFuncs[(int)ButtonType.OK](CallBackParams[(int)ButtonType.OK]);
                        }

                        // The checkbox callback runs after the OK callback and only on OK, so
                        // cancel and ignore never report the checkbox state.
                        triggerCheckEvent(isCheck);
                    }
                }
                else if (BoxType == BoxType.OKCencel || BoxType == BoxType.OkCancelHorizontal)
                {
                    //如果按钮类型为确定
                    if (btnType == ButtonType.OK)
                    {
                        //如果存在确认事件,则调用确认事件方法
                        if (CallBackFuncs[(int)ButtonType.OK] != null)
                        {
                            CallBackFuncs[(int)ButtonType.OK](CallBackParams[(int)ButtonType.OK]);
                        }

                        triggerCheckEvent(isCheck);
                    }
                    //如果按钮类型为取消
                    else if (btnType == ButtonType.Cencel)
                    {
                        //如果存在取消事件,则调用取消事件方法
                        if (CallBackFuncs[(int)ButtonType.Cencel] != null)
                        {
                            CallBackFuncs[(int)ButtonType.Cencel](CallBackParams[(int)ButtonType.Cencel]);
                        }
                    }
                }
                else if (BoxType == BoxType.OKCencelIgnore)
                {
                    //如果按钮类型为确定
                    if (btnType == ButtonType.OK)
                    {
                        //如果存在确认事件,则调用确认事件方法
                        if (CallBackFuncs[(int)ButtonType.OK] != null)
                        {
                            CallBackFuncs[(int)ButtonType.OK](CallBackParams[(int)ButtonType.OK]);
                        }

                        triggerCheckEvent(isCheck);
                    }
                    //如果按钮类型为忽略
                    else if (btnType == ButtonType.Ignore)
                    {
                        //如果存在忽略事件,则调用忽略事件方法
                        if (CallBackFuncs.Length > (int)ButtonType.Ignore && CallBackFuncs[(int)ButtonType.Ignore] != null)
                        {
                            // The parameter is read only when the array has a third entry;
                            // otherwise null is passed.
                            CallBackFuncs[(int)ButtonType.Ignore](CallBackParams.Length > (int)ButtonType.Ignore ? CallBackParams[(int)ButtonType.Ignore] : null);
                        }
                    }
                    //如果按钮类型为取消
                    else if (btnType == ButtonType.Cencel)
                    {
                        //如果存在取消时间,则调用取消事件方法
                        if (CallBackFuncs[(int)ButtonType.Cencel] != null)
                        {
                            CallBackFuncs[(int)ButtonType.Cencel](CallBackParams[(int)ButtonType.Cencel]);
                        }
                    }
                }
            }
            public void DoDefault()
            {

            }
        }
        /// <summary>
        /// 弹出框返回按钮图标类型
        /// </summary>
        public enum BackIconType
        {
            /// <summary>
            /// 返回登陆
            /// </summary>
            ELogin,
            /// <summary>
            /// 返回大厅
            /// </summary>
            EHall
        };

        /// <summary>
        /// Queues the box; it shows at once when no other box is up, else after the boxes before
        /// it are answered.
        /// </summary>
        public static void Show(Event e)
        {
            MessageBox box = GetInstance();
            box.eventQueue.Add(e);
            // Only an idle box shows the new Event at once; otherwise the Event waits behind the
            // one on screen.
            if (!box.isActive)
            {
                box.ShowFirst();
            }
        }

        /// <summary>Answers the box's buttons (an int ButtonType from the prefab).</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(MessageBoxBhvr.GroupKey.OnBtnClick, OnBtnClick);
        }

        /// <summary>Closing the box from outside drops the boxes still waiting.</summary>
        public override void CloseWindow()
        {
            // The queue is cleared first, so a box closed from outside leaves no queued Events to
            // pop up later. OnBtnClick calls base.CloseWindow instead, which keeps the queue
            // through a normal answer.
            eventQueue.Clear();
            base.CloseWindow();
        }

        /// <summary>Fills the Bhvr from the first queued box, with the button row of its type, and opens it.</summary>
        private void ShowFirst()
        {
            // Both callers keep the queue non-empty here: Show has just added an Event, and
            // OnBtnClick checks Count first.
            Event e = eventQueue[0];
            MessageBoxBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UITools.FillLabel(bhvr.ContentText, e.ShowText);
                // Exactly one row is turned on: the single row for OK, the horizontal row for
                // OkCancelHorizontal, and the vertical two-button row for the other kinds.
                bool single = e.BoxType == BoxType.OK;
                bool horizon = e.BoxType == BoxType.OkCancelHorizontal;
                UITools.SetActive(bhvr.SingleRootObj, single);
                UITools.SetActive(bhvr.DoubleRootObj, !single && !horizon);
                UITools.SetActive(bhvr.HorizonDoubleRootObj, horizon);
                if (single)
                {
                    UITools.FillLabel(bhvr.SingleBtnLabel, e.SingleText);
                }
                else if (horizon)
                {
                    UITools.FillLabel(bhvr.HorizonDoubleBtnLabel0, e.DoubleText0);
                    UITools.FillLabel(bhvr.HorizonDoubleBtnLabel1, e.DoubleText1);
                }
                else
                {
                    UITools.FillLabel(bhvr.DoubleBtnLabel0, e.DoubleText0);
                    UITools.FillLabel(bhvr.DoubleBtnLabel1, e.DoubleText1);
                }
                // The checkbox starts unchecked for every box and shows only when the Event has
                // CheckText.
                if (bhvr.checkBox != null)
                {
                    bhvr.checkBox.value = false;
                    UITools.SetActive(bhvr.checkBox.gameObject, !string.IsNullOrEmpty(e.CheckText));
                }
            }
            OpenWindow();
        }

        /// <summary>
        /// Closes the box and runs the pressed button's callback, then shows the next queued box
        /// unless the callback opened one.
        /// </summary>
        private void OnBtnClick(int button)
        {
            // A click with nothing queued does nothing; this happens, for example, after
            // CloseWindow has cleared the queue.
            if (eventQueue.Count == 0)
            {
                return;
            }
            Event e = eventQueue[0];
            // The Event is removed before its callback runs. A callback that calls Show therefore
            // adds behind the rest, and because the box is already closed, Show displays the
            // queue's head at once.
            eventQueue.RemoveAt(0);
            MessageBoxBhvr bhvr = GetBhvr();
            // Read before closing, while the checkbox still shows the player's choice.
            bool isCheck = bhvr.checkBox != null && bhvr.checkBox.value;
            // Calls base.CloseWindow rather than the override, so the rest of the queue is kept.
            base.CloseWindow();
            e.Do((ButtonType)button, isCheck);
            // If the callback already reopened the box through Show, the next Event is on screen
            // and nothing more is done; otherwise the next queued Event is shown here.
            if (eventQueue.Count > 0 && !isActive)
            {
                ShowFirst();
            }
        }
    }
}
