/// <summary>
/// Layer numbers for body-shape colliders; each is one of the project's layers in ELayer.
/// </summary>
public static class GameLayer
{
    public const int Default = ELayer.Default;
    public const int IgnoreRaycast = ELayer.IgnoreRaycast;
}
