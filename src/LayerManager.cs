/// <summary>
/// Layer numbers of the characters and the scene, as the grenade sweeps name them; each is one of
/// the project's layers in ELayer.
/// </summary>
public static class LayerManager
{
    public const int Layer_Scene = ELayer.Default;
    public const int Layer_RayScene = ELayer.Default;
    public const int Layer_PlayerChar = ELayer.PlayerOpaque;
    public const int Layer_PlayerCharAttach = ELayer.PlayerTransparent;
    public const int Layer_PlayerCharMaskID = ELayer.PlayerDead;
    public const int Layer_PlayerCharVehicle = ELayer.Vehicle;
    public const int Layer_AIChar = ELayer.Enemy;
    public const int Layer_AICharAttach = ELayer.HitBox;
    public const int Layer_AICharMaskID = ELayer.Ragdoll;
    public const int Layer_AICharVehicle = ELayer.Vehicle;
}
