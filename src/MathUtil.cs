/// <summary>
/// Tolerances of the physics code.
/// </summary>
public static class MathUtil
{
    /// <summary>
    /// Smallest speed that still counts as moving (Unity's Vector3.kEpsilon).
    /// </summary>
    public const float EPSILON_PHY = 1e-5f;
}
