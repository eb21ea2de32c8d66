namespace Gameplay
{
    /// <summary>
    /// Window controller paired with AdvBhvr.
    /// </summary>
    public sealed class AdvWindow : BehaviourLocator<AdvWindow, UISystem.AdvBhvr>
    {
    }
}
