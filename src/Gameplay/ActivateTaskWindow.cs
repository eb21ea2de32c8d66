namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ActivateTaskBhvr.
    /// </summary>
    public sealed class ActivateTaskWindow : BehaviourLocator<ActivateTaskWindow, UISystem.ActivateTaskBhvr>
    {
    }
}
