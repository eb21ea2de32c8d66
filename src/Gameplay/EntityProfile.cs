namespace Gameplay
{
    /// <summary>
    /// The profile an EntityBase keeps for its entity.
    /// </summary>
    public sealed class EntityProfile
    {
    }
}
