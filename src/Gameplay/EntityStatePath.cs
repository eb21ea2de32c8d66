/*
 * Keeps an entity's path state together with a reference to the EntityState that owns it.
 * PathState is a small int-backed value whose named states are read from the constant table.
 */
namespace Gameplay
{
    public sealed partial class EntityStatePath : ObClassBase
    {
        private EntityState state;
        private UnityEngine.Component target;
        private UnityEngine.Vector3 destination;
        private float timer;
        private UnityEngine.Vector3 direction;
        private EntityStatePath.PathState current;

        /// <summary>
        /// Built by the EntityState constructor, which passes itself in.
        /// </summary>
        public EntityStatePath(EntityState state)
        {
            this.state = state;
        }

        public partial struct PathState
        {
            private int value;

            /// <summary>
            /// Table values are plain ints, so they convert straight into a path state.
            /// </summary>
            public static implicit operator EntityStatePath.PathState(int value)
            {
                EntityStatePath.PathState state;
                state.value = value;
                return state;
            }

            /// <summary>
            /// Each named state is a writable static field, read once when the type initialises.
            /// </summary>
            public static EntityStatePath.PathState StateIdle = ConstantTable.GetInt(43610);
            public static EntityStatePath.PathState StateMoving = ConstantTable.GetInt(43614);
            public static EntityStatePath.PathState StateAiming = ConstantTable.GetInt(43618);
            public static EntityStatePath.PathState StateFiring = ConstantTable.GetInt(43622);
            public static EntityStatePath.PathState StateCooldown = ConstantTable.GetInt(43626);
        }
    }
}
