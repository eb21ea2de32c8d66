/*
 * Shows the arena battle records in a scrolling list and marks them as read once shown. Its only
 * other message, OnHide, closes the window.
 */
using UnityEngine;
using UISystem;

namespace Gameplay
{
    public sealed class ArenaRecordsPanel : BehaviourLocator<ArenaRecordsPanel, ArenaRecordsBhvr>  
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(ArenaRecordsBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>
        /// Lists the battle records, newest first; they count as read once shown.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            CharacterArenaData arena = GameContext<CharacterArenaData>.instance;
            GetBhvr().RecordList.SetData(arena.GetBattleRecords().ConvertAll(r => (IEndlessDataProvider)r));
            // The records are marked read only after the list has its data, so the unread flag on
            // the arena screen clears on that screen's next refresh.
            arena.RecordHasReaded();
        }
    }
}
