/*
 * Answers clip-name queries for AnimationSet33 by handing each one to a second animation set,
 * built on first use for the same Actor with ItemKind.Kind00. Each override here returns that
 * set's answer unchanged, passing its arguments straight through, so both sets give the same clip
 * names.
 */
namespace Gameplay
{
    /// <summary>
    /// The rest of AnimationSet33: it names the same clips as the creature sets, through one of
    /// them bound to the same entity.
    /// </summary>
    public sealed partial class AnimationSet33
    {
        /// <summary>
        /// Null until Names is first read, then holds the created set for later queries.
        /// </summary>
        private ActorAnimationSet names;

        private ActorAnimationSet Names
        {
            get
            {
                if (names == null)
                {
                    // Built lazily, so Actor must already be set when the first clip name is asked
                    // for.
                    names = AnimationSetBase.Create(Actor, ItemKind.Kind00);
                }
                return names;
            }
        }

        public override string GetIdleAnimName() { return Names.GetIdleAnimName(); }

        public override string GetAttackAnimName(LayerMaskValue mdlState, RegionKind paceFly) { return Names.GetAttackAnimName(mdlState, paceFly); }

        public override string GetWalkAnimName() { return Names.GetWalkAnimName(); }

        /// <summary>
        /// All four hit arguments pass through unchanged, so the delegate set chooses the clip.
        /// </summary>
        public override string GetHitAnimName(HitBoxPos hb, bool rearCalc, EntityTag paceFly, bool doLocate) { return Names.GetHitAnimName(hb, rearCalc, paceFly, doLocate); }

        public override string GetDeathAnimName() { return Names.GetDeathAnimName(); }

        public override string GetSpawnAnimName() { return Names.GetSpawnAnimName(); }

        public override string __n988af319139bfea146ca2abd() { return Names.__n988af319139bfea146ca2abd(); }

        public override string GetStunAnimName() { return Names.GetStunAnimName(); }

        public override string GetRunAnimName() { return Names.GetRunAnimName(); }

        public override string __n7a53cc5deb60512f3dacacc7(LayerMaskValue mdlState) { return Names.__n7a53cc5deb60512f3dacacc7(mdlState); }
    }
}
