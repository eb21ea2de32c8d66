using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Holds the bullet count and the count to buy for the add-bullet screen.
    /// </summary>
    public sealed class AddBulletPanel : BehaviourLocator<AddBulletPanel, UISystem.AddBulletBhvr>
    {
        private int bulletCount = 0;
        private int buyBulletCount = 0;
    }
}
