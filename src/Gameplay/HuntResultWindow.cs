using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HuntResultBhvr.
    /// </summary>
    public sealed class HuntResultWindow : BehaviourLocator<HuntResultWindow, UISystem.HuntResultBhvr>
    {
        public override void Init()
        {
            base.Init();
            NetworkDispatcher.GetInstance().Register<PlayerActivityPacket>(OnExitAnswer);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(HuntResultBhvr.GroupKey.ShowHunt, ShowHunt);
            GetBhvr().RegisterMessage(HuntResultBhvr.GroupKey.hide, OnHide);
        }

        /// <summary>
        /// The server's answer to a level's exit report (Time the outland, ActivityId the
        /// OutlandExitType): a hunt's result shows the coins and experience its outland gives for
        /// a win.
        /// </summary>
        private void OnExitAnswer(PlayerActivityPacket packet)
        {
            OutlandData outland = Outland.Instance.GetOutlandDataById((int)packet.Time);
            if (outland == null || outland.MapType != EOutlandType.EOutlandType_Hunting)
            {
                return;
            }
            bool won = packet.ActivityId == (ushort)GameBase.OutlandExitType.OET_Success;
            OpenWindow();
            UITools.FillLabel(GetBhvr().mCoin, won ? outland.GetCoin : 0);
            UITools.FillLabel(GetBhvr().mExp, won ? outland.GetExp : 0);
        }

        /// <summary>
        /// Back to the hall and its hunting window, for the next hunt.
        /// </summary>
        private void ShowHunt()
        {
            OnHide();
            BehaviourLocator<HuntingWindow, HuntingBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>The hunt is over: back to the hall.</summary>
        private void OnHide()
        {
            CloseWindow();
            GameFlow.ReturnToHall();
        }
    }
}
