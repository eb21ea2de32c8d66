/*
 * A queen variant without the shielded opening or the warning effect: after base setup its list
 * holds three idles and the outro, and the summon loop starts at once.
 */
using UnityEngine;

namespace GameAI
{
    public class BossQueenWeak : BossQueen
    {
        public BossQueenWeak()
        : base()
        {
        }

        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();

            actionList.Clear();
            actionList.Add(IDLE);
            actionList.Add(IDLE);
            actionList.Add(IDLE);
            actionList.Add(OUTRO);

            PlayAnim(CHANGE_PHASE);
            StartCoroutine(ActionLoop());
        }

        protected override void _LoadEffect()
        {
        }

        /// <summary>
        /// Keeps the current list instead of switching to PHASE_2, restarting it from the first
        /// entry.
        /// </summary>
        protected override void move_to_next_phase()
        {
            PlayAnim(CHANGE_PHASE);
            actionIndex = 0;

            GameLevel.GetSwitchCenter().SimpleEventHost.InjectSimpleEvent<GameBase.WorldBossSkillEvent>(GameBase.WorldBossSkillEvent.EventAction.Start);
        }
    }
}
