using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Holds the pawn whose health the boss bar shows.
    /// </summary>
    public sealed class BossHpPanel : BehaviourLocator<BossHpPanel, UISystem.BossHpBhvr>
    {        
        private GameAI.AIPawn MonsterPawn;

        public override void Init()
        {
            base.Init();
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnKillBossTargetStart>(OnKillBossTargetStart);
        }

        /// <summary>A boss target began: the bar opens, and shows the boss once it is in the level.</summary>
        private void OnKillBossTargetStart(int bossId)
        {
            MonsterPawn = null;
            OpenWindow();
        }

        /// <summary>
        /// While open: finds the boss the target marked (IsBossTarget), shows its name and head, and
        /// its health on the first bar; closes on its death.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            GameBase.GamePlay play = GameFlow.GetInstance().GetGamePlay();
            if (!isActive || GetBhvr() == null || play == null)
            {
                return;
            }
            if (MonsterPawn == null)
            {
                MonsterPawn = play.GameLevel.GetActors<GameAI.AIPawn>().Find(pawn => pawn.IsBossTarget && !pawn.Dead);
                if (MonsterPawn == null)
                {
                    return;
                }
                UISystem.UITools.FillLabel(GetBhvr().NameLabel, MonsterPawn.NickName);
                GetBhvr().HeadImage.spriteName = CSVData.NPCTemplate.Instance.GetNpcById(MonsterPawn.NpcId).HeadIcon;
            }
            GetBhvr().ProgressBar1.value = MonsterPawn.MaxHealth > 0f ? MonsterPawn.Health / MonsterPawn.MaxHealth : 0f;
            if (MonsterPawn.Dead)
            {
                CloseWindow();
            }
        }
    }
}
