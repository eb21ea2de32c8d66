namespace Gameplay
{
    using CSVData;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Room preparation state. maxPlayerCount and teamMode start from table values until a room is
    /// configured.
    /// </summary>
    public sealed class PvpPrepareRoomView : BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>
    {
        private int mapId;
        private int playModeId;
        private GameObject selectedItem;
        private PVPOutlandCSV.PVPOutlandItem outlandItem;
        /// <summary>
        /// Room id; unsigned, so it cannot go negative.
        /// </summary>
        private uint roomId;
        private int maxPlayerCount = ConstantTable.ayn(148228);
        private EPvpTeamMode teamMode = (EPvpTeamMode) ConstantTable.ayn(148232);

        /// <summary>Opens the room.</summary>
        public void Open()
        {
            OpenWindow();
        }

        /// <summary>The room's chat lines, newest last.</summary>
        private System.Collections.Generic.List<CharacterChatData.Message> chatMessages;

        /// <summary>The room's chat channel has new lines.</summary>
        public void kul(System.Collections.Generic.List<CharacterChatData.Message> messages)
        {
            chatMessages = messages;
        }
    }
}
