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
        protected void __n9652595f37edd08c51dfa265()
        {
            isFinished = true;
        }

        /// <summary>
        /// Same as __n9652595f37edd08c51dfa265.
        /// </summary>
        protected void Finish()
        {
            __n9652595f37edd08c51dfa265();
        }

        /// <summary>
        /// True once the action has ended.
        /// </summary>
        protected bool __n77adfc95029e73b173f60e55()
        {
            return isFinished;
        }

        /// <summary>
        /// Fades the owner's animation over to the clip named animName.
        /// </summary>
        protected void evf(string animName, float fadeLength, PlayMode mode)
        {
            anim.CrossFade(animName, fadeLength, mode);
        }
    }
}
