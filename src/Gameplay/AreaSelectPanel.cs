using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Locator for the area select screen; it keeps no state.
    /// </summary>
    public sealed class AreaSelectPanel : BehaviourLocator<AreaSelectPanel, AreaSelectBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(AreaSelectBhvr.GroupKey.Hide, CloseWindow);
            GetBhvr().RegisterMessage(AreaSelectBhvr.GroupKey.Exit, OnExit);
            GetBhvr().RegisterMessageOneMessage(AreaSelectBhvr.GroupKey.LandingPoint, OnLandingPoint);
        }

        /// <summary>
        /// Opens on the level's landing points: each one the level's start points hold is open.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            System.Collections.Generic.List<GameBase.StartPointData> points = GameFlow.GetInstance().GetGamePlay().StartPointManager.GetList(GameFlow.GetMyPlayer().mCampIndex);
            int count = points == null ? 0 : points.Count;
            for (int i = 0; i < GetBhvr().OpenPoint.Length; i++)
            {
                GetBhvr().OpenPoint[i].SetActive(i < count);
            }
            GetBhvr().InCount.text = count.ToString();
        }

        /// <summary>The player lands, and later respawns, at the chosen start point.</summary>
        private void OnLandingPoint(int index)
        {
            if (index < 0 || index >= (int)ELandingPoint.E_LandingPoint_Limit)
            {
                return;
            }
            GameFlow.GetInstance().GetGamePlay().TicketGuard.StartPointIndex = index;
            CloseWindow();
        }

        /// <summary>Leaves the level for the hall.</summary>
        private void OnExit()
        {
            CloseWindow();
            GameFlow.ReturnToHall();
        }
    }
}
