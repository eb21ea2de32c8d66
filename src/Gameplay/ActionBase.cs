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
    }
}
