namespace Gameplay
{
    /// <summary>
    /// The fire mode of a turret's machine gun: automatic, firing while the trigger is held.
    /// </summary>
    public sealed class SealedManagedObject : AutoFireMode
    {
    }
}
