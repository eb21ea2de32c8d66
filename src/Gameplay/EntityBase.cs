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

        public bool IsDisabled
        {
            get { return disabled; }
            set { disabled = value; }
        }
    }

    public partial struct EntityFlag
    {
        private uint value;

        public static EntityFlag Value1 = ConstantTable.GetInt(43358);
        public static EntityFlag Value2 = ConstantTable.GetInt(43362);
        public static EntityFlag Value3 = ConstantTable.GetInt(43366);
    }
}
