/*
 * Serves as the base for the login steps driven by a LoginWindow. Subclasses override ShowUI, Do
 * and OnAccountClick, and share helpers for the memory gate and zone entry. A zone-stage Do calls
 * ConfirmZone, which passes OnCheckCallBack to UpdateController.CheckNewRes. When the quit flag is
 * false, ConfirmZoneBehavior reads win.SelectedZone and sends one ChatRequester request. The
 * static LoginActionGroup property maps the configured ClientDef.ChannelType to the group of
 * actions to use. The window passed to the constructor is the only state the helpers share with
 * subclasses.
 */
using Gameplay;
using UnityEngine;

namespace UISystem
{
    public class LoginAction
    {
        /// <summary>
        /// Window whose NewUI, SelectedZone, currentAccount and Do overloads the actions read or
        /// call; it is set once, in the constructor.
        /// </summary>
        protected LoginWindow win;
        protected string text;

        /// <summary>
        /// Stores the window without a null check; CheckMemery is the only helper here that tests
        /// win for null.
        /// </summary>
        public LoginAction(LoginWindow window)
        {
            win = window;
        }

        /// <summary>
        /// Empty hooks: a subclass overrides only the ones it needs, and a call that reaches the
        /// base does nothing.
        /// </summary>
        public virtual void Into() { }
        public virtual void ShowUI() { }
        public virtual void Do() { }
        public virtual void OnAccountClick() { }

        /// <summary>
        /// Callback handed to CheckNewRes. When shouldQuit is true, only an error box is shown, and
        /// its confirm handler quits the application, so no zone request is sent; otherwise zone
        /// entry proceeds at once.
        /// </summary>
        public void OnCheckCallBack(bool shouldQuit)
        {
            if (!shouldQuit)
            {
                ConfirmZoneBehavior();
            }
            else
            {
                MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.ErrorCommFail), delegate (object obj) { Application.Quit(); }, null, string.Empty));
            }
        }

        /// <summary>
        /// The zone request is sent from OnCheckCallBack, not here, so it happens whenever
        /// CheckNewRes invokes that callback.
        /// </summary>
        protected void ConfirmZone()
        {
            GameUpdate.UpdateController.CheckNewRes(OnCheckCallBack);
        }

        protected void ConfirmZoneBehavior()
        {
            // With no zone chosen, control returns to the window's parameterless Do and no request
            // is sent.
            if (win.SelectedZone == null)
            {
                win.Do();
                return;
            }

            uint selectedZoneId = win.SelectedZone.ZoneId;

            // A zone that is busy or heavy with PrivateState set skips the direct load and falls
            // to the role check below, as do invalid and full zones. Every other state sends
            // LoadRequest and returns without updating lastZoneId. Example: a busy zone with
            // PrivateState false fails the first test, passes the second and gets LoadRequest.
            if ((win.SelectedZone.ZoneState == AS.EZoneState.EZONE_STATE_BUSY && win.SelectedZone.PrivateState) ||
                (win.SelectedZone.ZoneState == AS.EZoneState.EZONE_STATE_HEAVY && win.SelectedZone.PrivateState))
            {
            }
            else if (win.SelectedZone.ZoneState != AS.EZoneState.EZONE_STATE_INVALID && win.SelectedZone.ZoneState != AS.EZoneState.EZONE_STATE_FULL)
            {
                ChatRequester.LoadRequest(selectedZoneId);
                return;
            }

            // If the player already has a role in this zone, the enter request is sent; otherwise
            // ReqCheckName is sent for the same zone id.
            if (CharacterZoneInfo.HasRoleInZone(selectedZoneId))
            {
                ChatRequester.PlayerEnterZoneRequest(selectedZoneId);
            }
            else
            {
                ChatRequester.ReqCheckName(selectedZoneId);
            }

            // lastZoneId is recorded only on the role-check path, and only when the context
            // instance exists.
            if (GameContext.Instance != null)
            {
                GameContext.Instance.lastZoneId = selectedZoneId;
            }
        }

        /// <summary>
        /// Returns false when win is null, or when the two memory readings are low. In that
        /// case a message is shown and the caller stops.
        /// </summary>
        protected bool CheckMemery()
        {
            // A missing window stops the login without queuing the memory message.
            if (win == null)
            {
                return false;
            }

            // Both readings come from the same instance, and the threshold below applies to their
            // sum.
            float totalMemory = FenbeRio.FenbeRio.Instance.GetAvailableMemory();
            float usedMemoty = FenbeRio.FenbeRio.Instance.GetUsedMemory();
            // The threshold is tested only when both readings are positive; a value of zero or
            // below on either side lets the login continue.
            if (totalMemory > 0)
            {
                if (usedMemoty > 0)
                {
                    // Example: readings of 200 and 150 sum to 350, which is below 370, so the
                    // notify box is queued and false is returned; 250 and 150 sum to 400 and pass.
                    if (usedMemoty + totalMemory < 370.0f)
                    {
                        BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ErrorMemoryNotEnough));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Evaluated on each read, and the first matching test wins. Four channel types share
        /// DevTest, each other listed type maps to its own group, and any type not listed falls
        /// through to CommonSDK1st.
        /// </summary>
        public static LoginActionGroup LoginActionGroup
        {
            get
            {
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Test ||
                    ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_NetEaseMng ||
                    ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_NetEaseDST ||
                    ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_NetEase)
                {
                    return LoginActionGroup.DevTest;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_360mmk)
                {
                    return LoginActionGroup.QihooCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_PP)
                {
                    return LoginActionGroup.PPCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Baidu)
                {
                    return LoginActionGroup.BaiduCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_MuMayi_EastRace)
                {
                    return LoginActionGroup.MumayiCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_AliPay)
                {
                    return LoginActionGroup.AlipayCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_UWan)
                {
                    return LoginActionGroup.UWanCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_HuaweiYiYong)
                {
                    return LoginActionGroup.Huawei;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_XiaoMi)
                {
                    return LoginActionGroup.Xiaomi;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Lianxiang)
                {
                    return LoginActionGroup.Lenovo;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Vivo)
                {
                    return LoginActionGroup.Vivo;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_UC)
                {
                    return LoginActionGroup.UC;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_JiNanDongMengHuanYu)
                {
                    return LoginActionGroup.JinanUnion;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_OPPO)
                {
                    return LoginActionGroup.OPPO;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_XunLeiV5)
                {
                    return LoginActionGroup.XunleiCommonSDK;
                }

                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_OnlinegameV4)
                {
                    return LoginActionGroup.OnlineGameV4;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_SougouV5) 
                {
                    return LoginActionGroup.SougouV5;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_WandouJiaV5)
                {
                    return LoginActionGroup.HJYV5;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_ShangHaiYunYing)
                {
                    return LoginActionGroup.ShangHaiYunYing;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_ANZHI)
                {
                    return LoginActionGroup.Anzhi;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_LeGuJiaSongV5)
                {
                    return LoginActionGroup.LeguJiasongV5;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_LaoZiV5)
                {
                    return LoginActionGroup.LaoziV5;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_ShunWangV5)
                {
                    return LoginActionGroup.ShunWangV5;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_CaiHongIOS)
                {
                    return LoginActionGroup.CaihongIOS;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_LeTVP4)
                {
                    return LoginActionGroup.LetvP4;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_DoNews2)
                {
                    return LoginActionGroup.ChinaDonews2;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_DoNews)
                {
                    return LoginActionGroup.ChinaDonews;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Koobee2)
                {
                    return LoginActionGroup.Koobee2;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Koobee)
                {
                    return LoginActionGroup.Koobee;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Vanke)
                {
                    return LoginActionGroup.VankeWallet;
                }
                if (ClientDef.ChannelType == ClientDef.EChannelType.EChannelType_Qutoutiao)
                {
                    return LoginActionGroup.Qutoutiao;
                }
                // Default for every channel type not tested above.
                return LoginActionGroup.CommonSDK1st;
            }
        }
    }
}
