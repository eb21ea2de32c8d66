/*
 * Gives PhaseKind value equality: both operators, Equals and GetHashCode use only the int value
 * field, so equal kinds also hash alike.
 */
namespace Gameplay
{
    public partial struct PhaseKind
    {
        public static bool operator ==(PhaseKind a, PhaseKind b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(PhaseKind a, PhaseKind b)
        {
            return a.value != b.value;
        }

        public override bool Equals(object obj)
        {
            return obj is PhaseKind && this == (PhaseKind)obj;
        }

        public override int GetHashCode()
        {
            return value;
        }
    }
}
