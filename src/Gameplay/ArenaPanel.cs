/*
 * Runs the arena screen. Each button message is routed either to the shared CharacterArenaData
 * context (change opponents, challenge, reset chances) or to another panel (shop, records, enemy
 * info). OpenWindow asks for opponents when the list is empty. While the window is open, Tick
 * refreshes it every frame, so the cooldown text and the challenger slots follow the arena data as
 * the server updates it. All indexes from the view go through EnemyAt, so a slot with no opponent
 * behind it is ignored.
 */
using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class ArenaPanel : BehaviourLocator<ArenaPanel, ArenaBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(ArenaBhvr.GroupKey.OnChallengeClick, OnChallengeClick);
            GetBhvr().RegisterMessageOneMessage(ArenaBhvr.GroupKey.OnShowEnemyInfo, OnShowEnemyInfo);
            GetBhvr().RegisterMessage(ArenaBhvr.GroupKey.OnResetChallengeTime, OnResetChallengeTime);
            // A new set of opponents is asked for straight from the arena data; the slots change
            // on a later Tick, once the data holds the new list.
            GetBhvr().RegisterMessage(ArenaBhvr.GroupKey.OnChangeEenemy, () => GameContext<CharacterArenaData>.instance.RequestChangeEnemy());
            GetBhvr().RegisterMessage(ArenaBhvr.GroupKey.OnShopClick, () => BehaviourLocator<DayShopPanel, DayShopBhvr>.GetInstance().ShowShop(DayShopPanel.ShowType.PVPShop));
            GetBhvr().RegisterMessage(ArenaBhvr.GroupKey.OnBattleRecordsClick, () => BehaviourLocator<ArenaRecordsPanel, ArenaRecordsBhvr>.GetInstance().OpenWindow());
            GetBhvr().RegisterMessage(ArenaBhvr.GroupKey.OnHide, CloseWindow);
        }

        /// <summary>
        /// Opens on the character's arena state; with no opponents yet, new ones are asked for.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            CharacterArenaData arena = GameContext<CharacterArenaData>.instance;
            // The request is sent only when no opponent is held, so reopening the window keeps the
            // current opponents.
            if (arena.GetArenaEnemis().Count == 0)
            {
                arena.RequestChangeEnemy();
            }
            Refresh();
        }

        public override void Tick()
        {
            base.Tick();
            // Refreshing every frame keeps the countdown label live without a timer. Without the
            // isActive check, the labels would be filled while the window is hidden.
            if (isActive && GetBhvr() != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Rank, power, chances left, the cooldown, whether unread records wait and the challengers.
        /// </summary>
        private void Refresh()
        {
            CharacterArenaData arena = GameContext<CharacterArenaData>.instance;
            ArenaBhvr bhvr = GetBhvr();
            UITools.FillLabel(bhvr.MyRank, arena.SelfRank);
            UITools.FillLabel(bhvr.MyPowerNumber, GameContext.GetInstance().GetAttack());
            UITools.FillLabel(bhvr.RestChallengeChance, arena.RestChallengeChance);
            UITools.FillLabel(bhvr.NextChallengeTime, arena.NextChallengeTimeStr());
            // The countdown is shown only while the cooldown runs.
            UITools.SetActive(bhvr.NextChallengeTimeObj, arena.IsInColdDownTime());
            UITools.SetActive(bhvr.NewArenaRecorFlag, arena.HasNewBattleRecord());
            // Slot i shows opponent i. Slots beyond the list get null from EnemyAt; for example,
            // with 3 opponents and 5 slots, slots 3 and 4 get null.
            for (int i = 0; i < bhvr.Challengers.Length; i++)
            {
                bhvr.Challengers[i].SetData(EnemyAt(i));
            }
        }

        /// <summary>
        /// Challenges the opponent at a place in the list; with no chance left the character is told.
        /// </summary>
        private void OnChallengeClick(int index)
        {
            CharacterArenaData.ArenaEnemy enemy = EnemyAt(index);
            // RequestChallenge returning false is read as "no chances left". A click on an empty
            // slot sends nothing and shows no message.
            if (enemy != null && !GameContext<CharacterArenaData>.instance.RequestChallenge(enemy))
            {
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_AttackMaxTimes));
            }
        }

        private void OnShowEnemyInfo(int index)
        {
            CharacterArenaData.ArenaEnemy enemy = EnemyAt(index);
            if (enemy != null)
            {
                BehaviourLocator<OtherInfo, OtherInfoBhvr>.GetInstance().LookupInfoWindows(enemy.EnemyCid);
            }
        }

        /// <summary>
        /// Asks to buy the day's challenges back, once the character confirms.
        /// </summary>
        private void OnResetChallengeTime()
        {
            // The reset request is sent only from the confirm callback; the parameter it receives
            // is ignored.
            MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.ST_ConfirmResetArenaChallengeChance),
                param => GameContext<CharacterArenaData>.instance.RequestResetChallengeChance(), null, null));
        }

        private static CharacterArenaData.ArenaEnemy EnemyAt(int index)
        {
            System.Collections.Generic.List<CharacterArenaData.ArenaEnemy> enemies = GameContext<CharacterArenaData>.instance.GetArenaEnemis();
            // Returns null for any index outside the list, so every caller must check for null
            // before use.
            return index >= 0 && index < enemies.Count ? enemies[index] : null;
        }
    }
}
