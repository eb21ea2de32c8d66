namespace Gameplay
{
    /// <summary>
    /// Window controller paired with GiftBagBhvr.
    /// </summary>
    public sealed class GiftBagWindow : BehaviourLocator<GiftBagWindow, GiftBagBhvr>
    {

    }
}
