namespace Gameplay
{
    /// <summary>
    /// A behaviour event that asks nothing of the listeners; they pass it over.
    /// </summary>
    public sealed class NonTriggerEvent : EntityBehaviour
    {
    }
}
