using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HeadBackBhvr.
    /// </summary>
    public sealed class HeadBackWindow : BehaviourLocator<HeadBackWindow, UISystem.HeadBackBhvr>
    {

    }
}
