namespace Gameplay
{
    /// <summary>
    /// Window controller paired with CustomerServiceBhvr.
    /// </summary>
    public sealed class CustomerServiceWindow : BehaviourLocator<CustomerServiceWindow, UISystem.CustomerServiceBhvr>
    {
    }
}
