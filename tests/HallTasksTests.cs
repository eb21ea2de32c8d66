using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Network;
using Gameplay;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall's sign-in, mail and CDKey screens: windows made by the boot (UIManager makes them once
    /// a process), given fresh Bhvrs as the opening scene's UI root gives them, on a current character.
    /// The hall level itself stops where AtlasSwitcher reads hidden atlas types, so the windows are
    /// opened as the hall's buttons open them.
    /// </summary>
    public class HallTasksTests : DataTest
    {
        static void BootWith(params Type[] bhvrs)
        {
            if (UIManager.FindWindow<LoginWindow>() == null)
            {
                Program.RegisterScenes();
                SceneManager.LoadScene(Program.BootScene);
                for (Stopwatch watch = Stopwatch.StartNew(); (UIManager.FindWindow<LoginWindow>() == null || !UIManager.FindWindow<LoginWindow>().isActive) && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
                {
                    EngineLoop.Step();
                }
            }
            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().CloseWindow();
            GameContext.ClearCharacters();
            GameContext.SetCurrentCharacter(7);
            GameObject root = new GameObject("UIRoot2D");
            foreach (Type bhvr in bhvrs)
            {
                Placeholders.Create(bhvr.Name, bhvr).transform.SetParent(root.transform);
            }
            UIManager.InitBehaviorsByScene(root, null);
        }

        static string Notice()
        {
            return BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().GetBhvr().MessageText.text;
        }

        [Fact]
        public void SigningInSendsTheDayTheReplyMarksItAndASecondSignInTodayIsRefused()
        {
            BootWith(typeof(SignInBhvr), typeof(SignInGetBhvr), typeof(NotifyMessageBoxBhvr));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                NetworkDispatcher.GetInstance().Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ConnectState.None);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    while (!NetworkDispatcher.GetInstance().IsConnected) Thread.Sleep(1);
                    SignInPanel panel = BehaviourLocator<SignInPanel, SignInBhvr>.GetTaskProgressBar();
                    panel.OpenWindow();
                    panel.SignToday();

                    // The server's part: read the request, answer that day 1 is signed.
                    NetworkStream stream = server.GetStream();
                    byte[] head = new byte[Network.Constant.PacketHeadSize];
                    stream.ReadExactly(head);
                    Util.TypeConvert.ParseHead(head, out ushort opcode, out int length);
                    byte[] body = new byte[length - head.Length];
                    stream.ReadExactly(body);
                    ZoneCountPacket request = new ZoneCountPacket();
                    Network.PacketCodec.Decode(request, body);
                    Assert.Equal(ZoneCountPacket.MessageId, opcode);
                    Assert.Equal(1u, request.Count);
                    ZoneDetailPacket reply = new ZoneDetailPacket { ZoneId = 1, Level = 1, PlayerUlidList = new SPlayerUlidNode[0] };
                    byte[] replyBody = Network.PacketCodec.Encode(reply);
                    stream.Write(Util.TypeConvert.MakeHead(ZoneDetailPacket.MessageId, head.Length + replyBody.Length));
                    stream.Write(replyBody);

                    CharacterSignInData signIn = GameContext.GetInstance().GetSignIn();
                    for (Stopwatch watch = Stopwatch.StartNew(); !signIn.IsTodaySigned() && watch.Elapsed.TotalSeconds < 5; Thread.Sleep(1))
                    {
                        NetworkDispatcher.GetInstance().Pump();
                    }
                    Assert.True(signIn.IsTodaySigned());
                    Assert.Equal(1u, signIn.GetSiginedDays());
                    Assert.True(BehaviourLocator<SignInGetPanel, SignInGetBhvr>.GetTaskProgressBar().isActive);

                    panel.SignToday();
                    Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_SignInCantOverToday), Notice());
                }
            }
            finally
            {
                NetworkDispatcher.GetInstance().Disconnect(DisconncetType.ActiveDataFinishDisconn);
                listener.Stop();
            }
        }

        [Fact]
        public void AnEmptyCDKeyIsRefusedWithAHint()
        {
            BootWith(typeof(CDKeyBhvr), typeof(NotifyMessageBoxBhvr));
            CDKeyPanel panel = BehaviourLocator<CDKeyPanel, CDKeyBhvr>.GetTaskProgressBar();
            panel.OpenWindow();
            GameObject submit = new GameObject("Submit");
            submit.transform.SetParent(panel.GetBhvr().transform);
            submit.AddComponent<UIMessageTriger>().groupKey = (int)CDKeyBhvr.GroupKey.OnClickSubmit;
            submit.SendMessage("OnClick");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_PleaseInputCdk), Notice());
        }

        static SPlayerInfoMailNode Mail(ulong id, byte type, uint itemId)
        {
            SPlayerInfoMailNode node = new SPlayerInfoMailNode { mMailId = id, mMailType = type, mMailinfo = "Title_Text" };
            node.items = itemId == 0 ? null : new[] { new SUidCountNode { mUid = itemId, mCount = 2 } };
            return node;
        }

        [Fact]
        public void AMailWhoseRewardsWereTakenIsNotTakenAgainAndADeletedMailLeavesTheList()
        {
            CharacterMailData mails = new CharacterMailData();
            SPlayerInfoMail info = new SPlayerInfoMail();
            info.mInfo = new List<SPlayerInfoMailNode> { Mail(1, 0, 900033), Mail(2, 0, 0), Mail(3, (byte)EMailType.E_MailType_Friend, 0) };
            mails.UpdateData(info);
            Assert.Equal(2, mails.GetMails().Count);
            Assert.Single(mails.GetMessages(false));
            Assert.Single(mails.GetMails(), m => m.HasRewardToTake());

            mails.OnMailOperate(new PlayerMailPacket { MailId = 1, Flags = 0 });
            Assert.DoesNotContain(mails.GetMails(), m => m.HasRewardToTake());
            mails.OnMailOperate(new PlayerMailPacket { MailId = 2, Flags = 1 });
            Assert.Single(mails.GetMails());
        }
    }
}
