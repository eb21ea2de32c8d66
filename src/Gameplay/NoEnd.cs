/*
 * Runs the endless-mode lobby window: one tab per endless outland room, plus start, shop,
 * drop-item and friend and world ranking buttons. OpenWindow re-selects the room at Index, so the
 * window reopens on the last room chosen. OnTabClick reads the room list from the outland table,
 * keeps the chosen room and its difficulty, and fills the best kill score, the energy cost and the
 * cleared marks. OnBeginBtn starts the kept room's battle after an energy check. ShowRank hands
 * the ranking request to the PK rank view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// 无尽模式界面
    /// </summary>
    public sealed class NoEnd : BehaviourLocator<NoEnd, UISystem.NoEndBhvr>
    {
        public ENoEndType NoEndType = ENoEndType.NoEndType21;
        public UISystem.NoEndRankType RankType = UISystem.NoEndRankType.Fighter;
        private CSVData.OutlandData outlandData;
        public int Index = 0;
        //等级文字部分的间隔
        private float levelTextSpacing = 0f;
        private float levelTextWidth = 0f;
        private float nameTextWidth = 0f;
        private float scoreTextWidth = 0f;
        private Vector2 levelTextPos = new Vector2();
        private Vector2 namePos = new Vector2();
        private Vector2 rankPos = new Vector2();
        private Vector2 scorePos = new Vector2();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnHideBtn, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnBeginBtn, OnBeginBtn);
            // The shop button opens the daily shop on its endless-mode page.
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnShopClick, () => BehaviourLocator<DayShopPanel, UISystem.DayShopBhvr>.GetInstance().ShowShop(DayShopPanel.ShowType.NoEndShop));
            GetBhvr().RegisterMessageOneMessage(UISystem.NoEndBhvr.GroupKey.OnTabClick, OnTabClick);
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnShowDropItems, () => UISystem.UITools.SetActive(GetBhvr().DropItemsPanel, true));
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnHideDropItems, () => UISystem.UITools.SetActive(GetBhvr().DropItemsPanel, false));
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnFrendRankBtn, () => ShowRank(UISystem.NoEndRankType.FriendRank));
            GetBhvr().RegisterMessage(UISystem.NoEndBhvr.GroupKey.OnWorldRankBtn, () => ShowRank(UISystem.NoEndRankType.WorldRank));
        }

        /// <summary>
        /// Opens on the room last chosen: the best score, the energy the room costs and which rooms
        /// are cleared.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // Index starts at 0, so the first open shows the first room.
            OnTabClick(Index);
        }

        /// <summary>
        /// Chooses a room (its place among the endless outlands) and shows it.
        /// </summary>
        private void OnTabClick(int index)
        {
            List<CSVData.OutlandData> rooms = CSVData.Outland.Instance.GetOutlandDataList(EOutlandType.NoEnd);
            // An out-of-range index, which includes every index when the table has no endless
            // rooms, changes nothing; outlandData then stays as it was, which is null on the first
            // open.
            if (index < 0 || index >= rooms.Count)
            {
                return;
            }
            Index = index;
            outlandData = rooms[index];
            NoEndType = outlandData.NoEndDiff;
            CharacterDataHub hub = GameContext.GetInstance();
            UISystem.NoEndBhvr bhvr = GetBhvr();
            // The best score shown is the player's overall endless best kill, so it is the same
            // for every room.
            UISystem.UITools.FillLabel(bhvr.labelHistoryMaxScore, hub.GetNoEndMaxKill());
            UISystem.UITools.FillLabel(bhvr.CostEngry, outlandData.CostEnergy);
            // Marks only as many rooms as both the Bhvr's mark array and the room table hold; a
            // null mark array skips the loop.
            for (int i = 0; bhvr.IsClear != null && i < bhvr.IsClear.Length && i < rooms.Count; i++)
            {
                UISystem.UITools.SetActive(bhvr.IsClear[i], hub.IsOutlandType3NodeCompletedById((uint)rooms[i].OutlandId));
            }
        }

        /// <summary>
        /// Begins the chosen room's level; a character short of the energy it costs is told so.
        /// </summary>
        private void OnBeginBtn()
        {
            if (outlandData == null)
            {
                return;
            }
            CharacterDataHub hub = GameContext.GetInstance();
            // Short energy shows a notice and keeps the window open without starting anything.
            if (hub.GetCoin(ECoinFamily.E_CoinFamily_Energy) < outlandData.CostEnergy)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_EnergyShort));
                return;
            }
            GamePlayInitParam param = new GamePlayInitParam();
            param.OutlandId = outlandData.OutlandId;
            param.MainCid = hub.Cid;
            // The window closes before the battle flow starts.
            CloseWindow();
            GameFlow.GoToNextBattle(param);
        }

        /// <summary>
        /// Shows the week's endless ranking among friends or over the world.
        /// </summary>
        private void ShowRank(UISystem.NoEndRankType rankType)
        {
            RankType = rankType;
            // The friend ranking maps to the friend button; the world ranking, and any other type,
            // maps to the world button.
            BhvrViewBase<PKRankKey, PKRankBhvr>.GetInstance().SelectRank(PKRankKey.RankType.Challenge, rankType == UISystem.NoEndRankType.FriendRank ? PKRankKey.BtnType.FriendBtn : PKRankKey.BtnType.WordBtn);
        }
    }
}
