namespace Gameplay
{
    /// <summary>
    /// Holds an entity with its profile; IsDisabled is a plain flag that only outside code reads or
    /// writes.
    /// </summary>
    public sealed class EntityBase : ObClassBase
    {
        private EntityProfile profile;
        private Entity2 entity;
        private float timer;
        private bool isEnabled;
        private bool disabled;

        public EntityBase()
        {
            isEnabled = ConstantTable.GetInt(43350) != 0;
        }

        /// <summary>
        /// The rotation module of the given entity.
        /// </summary>
        public EntityBase(Entity2 entity) : this()
        {
            this.entity = entity;
        }

        public void SetEnabled(bool enabled)
        {
            isEnabled = enabled;
        }

        /// <summary>
        /// Turns the entity's view toward the way its brain wants to face, at the turn speed on
        /// the blackboard (degrees per second); a speed of 0 turns at once.
        /// </summary>
        public void Tick(float delta)
        {
            if (!isEnabled || disabled || entity.EntityBrain == null)
            {
                return;
            }
            UnityEngine.Vector3 direction;
            if (!entity.EntityBrain.GetDesiredLook(out direction))
            {
                return;
            }
            UnityEngine.Quaternion goal = UnityEngine.Quaternion.LookRotation(direction);
            float turnSpeed = entity.Behavior.Turning.TurnSpeed;
            EntityState.EntityStateInput view = entity.Behavior.ViewState;
            view.Rotation = turnSpeed > 0f ? UnityEngine.Quaternion.RotateTowards(view.Rotation, goal, turnSpeed * delta) : goal;
        }

        public bool IsDisabled
        {
            get { return disabled; }
            set { disabled = value; }
        }
    }

    public partial struct EntityFlag
    {
        private uint value;

        /// <summary>
        /// Table values are plain ints, so they convert straight into a flag.
        /// </summary>
        public static implicit operator EntityFlag(int value)
        {
            EntityFlag flag;
            flag.value = (uint)value;
            return flag;
        }

        public static EntityFlag Value1 = ConstantTable.GetInt(43358);
        public static EntityFlag Value2 = ConstantTable.GetInt(43362);
        public static EntityFlag Value3 = ConstantTable.GetInt(43366);
    }
}
