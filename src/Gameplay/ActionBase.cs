using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Shared base for NPC actions; the owner must be non-null, since its cached transform is read
    /// here.
    /// </summary>
    public class ActionBase
    {
        protected Animation anim;
        private bool isFinished;
        protected Entity2 owner;
        protected Transform ownerTransform;

        public ActionBase(Animation anim, Entity2 owner)
        {
            isFinished = ConstantTable.GetInt(45670) != 0;
            this.anim = anim;
            this.owner = owner;
            ownerTransform = this.owner.CachedTransform;
        }

        /// <summary>
        /// Ends the action; the routines that run it stop at their next check.
        /// </summary>
        protected void Finish()
        {
            isFinished = true;
        }

        /// <summary>
        /// True once the action has ended.
        /// </summary>
        protected bool IsFinished()
        {
            return isFinished;
        }

        /// <summary>
        /// Fades the owner's animation over to the clip named animName.
        /// </summary>
        protected void CrossFade(string animName, float fadeLength, PlayMode mode)
        {
            anim.CrossFade(animName, fadeLength, mode);
        }
    }
}
