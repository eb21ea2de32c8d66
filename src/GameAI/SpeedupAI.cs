/*
 * Component that the assistant helicopter attaches to newly spawned AIs. It checks once a second
 * until the pawn's entity and animation exist, then sets the run clip to 1.5 times speed once and
 * ends.
 */
using UnityEngine;
using System.Collections;

namespace GameAI
{
    /**
   *	加速怪物运行动画
   *	用于加速怪物运行的动画
   */
    internal sealed class SpeedupAI : MonoBehaviour, ObNPMemberBase
    {
        public SpeedupAI()
        {
        }

        private AIPawn pawn;

        public void Start()
        {
            pawn = base.gameObject.GetComponent<AIPawn>();
            // Without an AIPawn on the same object, the component does nothing.
            if (null != pawn)
            {
                StartCoroutine(SpeedupLoop());
            }
        }

        private IEnumerator SpeedupLoop()
        {
            while (pawn.PlayerEntity == null || pawn.PlayerEntity.CachedAnim == null)
            {
                yield return new WaitForSeconds(1);
            }
            Animation anim = pawn.PlayerEntity.CachedAnim;
            if (anim.GetClip("run") != null)
            {
                anim["run"].speed = 1.5f;
            }
        }
    }
}
