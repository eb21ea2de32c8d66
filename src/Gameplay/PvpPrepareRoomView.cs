/*
 * Shows the PvP waiting room. Refresh copies the room id, outland, team mode and member lists from
 * CharacterPvpData, then fills the mode name and the names on each side. The close button leaves
 * the room through the Pvp data, begin starts the game, and invite opens PvpInviteView.
 */
namespace Gameplay
{
    using CSVData;
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpPrepareRoomView : BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>
    {
        private int mapId;
        private int playModeId;
        private GameObject selectedItem;
        private PVPOutlandCSV.PVPOutlandItem outlandItem;
        private uint roomId;
        /// <summary>
        /// The table defaults apply until the first Refresh overwrites them.
        /// </summary>
        private int maxPlayerCount = ConstantTable.ayn(148228);
        private EPvpTeamMode teamMode = (EPvpTeamMode) ConstantTable.ayn(148232);

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PvpPrepareRoomBhvr.GroupKey.OnClose, OnClose);
            GetBhvr().RegisterMessage(PvpPrepareRoomBhvr.GroupKey.OnBegin, () => GameContext.GetInstance().GetPvp().BeginGame());
            GetBhvr().RegisterMessage(PvpPrepareRoomBhvr.GroupKey.OnInvite, () => BehaviourLocator<PvpInviteView, PvpInviteBhvr>.GetInstance().Show());
        }

        /// <summary>Closing the room leaves it.</summary>
        private void OnClose()
        {
            // OnPrepareWinClose runs before the window closes.
            GameContext.GetInstance().GetPvp().OnPrepareWinClose();
            CloseWindow();
        }

        /// <summary>
        /// Shows the room as CharacterPvpData holds it: its id, outland and play mode, and each side's
        /// members, a ready one marked.
        /// </summary>
        public void Refresh()
        {
            CharacterPvpData pvp = GameContext.GetInstance().GetPvp();
            roomId = pvp.roomId;
            mapId = (int)pvp.OutlandId;
            // Looks the outland up in the outland table by OutlandId cast to int.
            outlandItem = CSVBase<PVPOutlandCSV>.Instance.GetItem(mapId);
            teamMode = pvp.teamMode;
            // Counts every entry in both member maps, whether or not it is used; for example, 4 on
            // the left and 4 on the right give 8.
            maxPlayerCount = pvp.GetLeftMembers().Count + pvp.GetRightMembers().Count;
            // When PlayModeData is null, the label is left empty.
            UITools.FillLabel(GetBhvr().PlayModeName, pvp.PlayModeData == null ? string.Empty : pvp.PlayModeData.MenuName);
            UITools.FillLabel(GetBhvr().LeftMembers, Names(pvp.GetLeftMembers().Values));
            UITools.FillLabel(GetBhvr().RightMembers, Names(pvp.GetRightMembers().Values));
        }

        private static string Names(System.Collections.Generic.IEnumerable<PvpPlayerInfo> side)
        {
            System.Text.StringBuilder names = new System.Text.StringBuilder();
            foreach (PvpPlayerInfo player in side)
            {
                // Entries with IsUsing false are skipped, so empty seats print nothing.
                if (player.IsUsing)
                {
                    // A ready player A prints as "A +" and a newline; a player who is not ready
                    // prints as "A" and a newline.
                    names.Append(player.PlayerName).Append(player.IsReady ? " +" : string.Empty).Append('\n');
                }
            }
            return names.ToString();
        }

        /// <summary>Opens the room.</summary>
        public void Open()
        {
            OpenWindow();
        }

        /// <summary>The room's chat lines, newest last.</summary>
        private System.Collections.Generic.List<CharacterChatData.Message> chatMessages;

        /// <summary>The room's chat channel has new lines.</summary>
        public void SetChatMessages(System.Collections.Generic.List<CharacterChatData.Message> messages)
        {
            // Keeps the caller's list itself, not a copy, so later changes to that list are seen
            // here.
            chatMessages = messages;
        }
    }
}
