using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Base of the crosshair slots (target and reticle) that CrosshairPanel aims with.
    /// </summary>
    public class CrosshairSlotBase : MonoBehaviour
    {
    }
}
