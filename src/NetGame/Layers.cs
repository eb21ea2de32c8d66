namespace NetGame
{
    /// <summary>
    /// Layer masks by what lies on them. Scene geometry and triggers are on the Default layer in
    /// this project, characters are hit through their HitBox layer.
    /// </summary>
    [System.Flags]
    public enum Layers
    {
        StaticBuilding = ELayerMask.DefaultOnly,
        Obstacle = ELayerMask.DefaultOnly,
        DynamicBuilding = ELayerMask.DefaultOnly,
        Terrain = ELayerMask.DefaultOnly,
        Trigger = ELayerMask.DefaultOnly,
        Character = ELayerMask.HitBox
    }
}
