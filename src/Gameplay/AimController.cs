namespace Gameplay
{
    /// <summary>
    /// Per-player aim state; PlayerModule sets it up with itself as owner.
    /// </summary>
    public sealed class AimController : ObClassBase
    {
        UnityEngine.GameObject target;
        float timer;
        bool active;
        PlayerModule owner;
    }
}
