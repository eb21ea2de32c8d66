namespace Gameplay
{
    /// <summary>
    /// Sent when the entity leaves a trigger zone; a player in a turret that allows it gets out.
    /// </summary>
    public sealed class ExitTriggerEvent : EntityBehaviour
    {
    }
}
