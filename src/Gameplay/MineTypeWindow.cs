using UnityEngine;
using UISystem;
namespace Gameplay
{
    /// <summary>
    /// Window with no state of its own.
    /// </summary>
    public sealed class MineTypeWindow : BehaviourLocator<MineTypeWindow, MineTypeBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MineTypeBhvr.GroupKey.OnHideBtn, CloseWindow);
            GetBhvr().RegisterMessageOneMessage(MineTypeBhvr.GroupKey.OnMineTypeBtn, OnMineTypeBtn);
        }

        /// <summary>
        /// Sends out an airship the chosen way (0 free, 1 for coins, 2 for money:
        /// PlayerAirShipStateAckPacket, Kind the way); the server answers with PlayerLinkPacket.
        /// </summary>
        private void OnMineTypeBtn(int type)
        {
            PlayerAirShipStateAckPacket packet = new PlayerAirShipStateAckPacket();
            packet.Kind = (byte)type;
            SessionManager.GetInstance().Send(packet);
            CloseWindow();
        }
    }
}
