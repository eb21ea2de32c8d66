using CSVData;
using UISystem;
using UnityEngine;
using GameUpdate;

namespace Gameplay
{
    /// <summary>
    /// Window controller for hunting, paired with HuntingBhvr.
    /// </summary>
    public sealed class HuntingWindow : BehaviourLocator<HuntingWindow, UISystem.HuntingBhvr>
    {
        public delegate void CallBackRefresh();

        private EHuntingType huntingType;				//类型  精英：0  猎杀：1
        public int selectedIndex;						//难度
        private float slideInertia = 0.25f;				//滑动惯性
        /// <summary>
        /// Fixed at five slots.
        /// </summary>
        public OutlandData[] outlandDataList = new OutlandData[5];		//猎杀

        private float flickSpeed = 0;					//甩动速度
        private float slideSpeed = 0;					//寄存滑动速度；
        private float lastSlideSpeed = 0;					//寄存滑动速度
        private Vector2 startPoint;					//开始点
        private Vector2 currentPoint;					//当前点
        private Vector2 previousPoint;					//前一个点
        /// <summary>
        /// Kept apart from startPoint so a tap can be told from a drag that follows it.
        /// </summary>
        private Vector2 pressPoint;					//判断点击与点击后拖动
        public CallBackRefresh refreshCallback = null;

        /// <summary>
        /// The answer to a reset (PlayerHuntingPacket: Level the outland reset); the outland's
        /// day count is asked for again. Registered once for the process.
        /// </summary>
        public override void Init()
        {
            base.Init();
            NetworkDispatcher.GetInstance().Register<PlayerHuntingPacket>(p => ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.ePlayerInfo_EnterFuben, p.Level));
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(HuntingBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessageOneMessage(HuntingBhvr.GroupKey.OnTabClick, OnTabClick);
            GetBhvr().RegisterMessage(HuntingBhvr.GroupKey.OnBegin, OnBegin);
            GetBhvr().RegisterMessage(HuntingBhvr.GroupKey.OnReset, OnReset);
        }

        /// <summary>
        /// Opens on the hunting outlands (at most five) with the one last chosen.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            System.Collections.Generic.List<OutlandData> list = Outland.Instance.GetOutlandDataList(EOutlandType.EOutlandType_Hunting);
            for (int i = 0; i < outlandDataList.Length; i++)
            {
                outlandDataList[i] = i < list.Count ? list[i] : null;
            }
            OnTabClick(selectedIndex);
        }

        public override void Tick()
        {
            base.Tick();
            if (isActive && GetBhvr() != null && outlandDataList[selectedIndex] != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Chooses an outland; an empty slot is not chosen.
        /// </summary>
        private void OnTabClick(int index)
        {
            if (index < 0 || index >= outlandDataList.Length || outlandDataList[index] == null)
            {
                return;
            }
            selectedIndex = index;
            Refresh();
            if (refreshCallback != null)
            {
                refreshCallback();
            }
        }

        /// <summary>
        /// The character's attack and defence against what the outland asks, and its entries today.
        /// </summary>
        private void Refresh()
        {
            HuntingBhvr bhvr = GetBhvr();
            OutlandData data = outlandDataList[selectedIndex];
            CharacterDataHub hub = GameContext.GetInstance();
            int times = hub.OutlandCompleteTimes(data.OutlandId);
            UITools.FillLabel(bhvr.Attack, hub.GetAttack());
            UITools.FillLabel(bhvr.Defense, hub.GetDefense());
            UITools.FillLabel(bhvr.NeedAttack, data.Power);
            UITools.FillLabel(bhvr.NeedDefense, data.Defense);
            UITools.FillLabel(bhvr.InCount, times);
            UITools.FillLabel(bhvr.SurplusCount, data.EnterLimit - times);
            for (int i = 0; bhvr.IsClerObj != null && i < bhvr.IsClerObj.Length && i < outlandDataList.Length; i++)
            {
                UITools.SetActive(bhvr.IsClerObj[i], outlandDataList[i] != null && hub.IsOutlandType3NodeCompletedById((uint)outlandDataList[i].OutlandId));
            }
        }

        /// <summary>
        /// Begins the chosen outland's level; with its entries used up today, or short of energy,
        /// the character is told so.
        /// </summary>
        private void OnBegin()
        {
            OutlandData data = outlandDataList[selectedIndex];
            if (data == null)
            {
                return;
            }
            CharacterDataHub hub = GameContext.GetInstance();
            if (hub.OutlandCompleteTimes(data.OutlandId) >= data.EnterLimit)
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_OutlandEnterLimit_CountLimit));
                return;
            }
            if (hub.GetCoin(ECoinFamily.E_CoinFamily_Energy) < data.CostEnergy)
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_EnergyShort));
                return;
            }
            GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
            param.OutlandId = data.OutlandId;
            param.MainCid = hub.Cid;
            CloseWindow();
            GameFlow.GoToNextBattle(param);
        }

        /// <summary>
        /// Asks to reset the chosen outland's entries today (PlayerCounterAckPacket: Value the
        /// outland, Kind its map type); the server answers with PlayerHuntingPacket.
        /// </summary>
        private void OnReset()
        {
            OutlandData data = outlandDataList[selectedIndex];
            if (data == null)
            {
                return;
            }
            PlayerCounterAckPacket packet = new PlayerCounterAckPacket();
            packet.Value = data.OutlandId;
            packet.Kind = (byte)data.MapType;
            SessionManager.GetInstance().Send(packet);
        }
    }
}
