namespace Gameplay
{
    /// <summary>
    /// Window controller paired with EquipChangeBhvr.
    /// </summary>
    public sealed class EquipChangeWindow : BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>
    {
    }
}
