/// <summary>
/// Layer numbers for physics queries; each is one of the project's layers in ELayer.
/// </summary>
public static class PhysicsLayer
{
    public const int Default = ELayer.Default;
    public const int LocalPawn = ELayer.PlayerOpaque;
    public const int DefaultPawn = ELayer.Enemy;
    public const int CFX_Debris = ELayer.FirstPersonWeapon;
}
