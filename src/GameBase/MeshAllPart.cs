namespace GameBase
{
    /// <summary>
    /// Model slots of a dropped weapon: the root mesh, then the parts that hang on its bones;
    /// EMP_MESH_ALL_PART is the slot count.
    /// </summary>
    public enum MeshAllPart
    {
        EMP_MESH_ROOT,
        EMP_MESH_LOADING,
        EMP_MESH_RELOADING,
        EMP_MESH_SHELL_MESH,
        EMP_MESH_CLIP_MESH,
        EMP_MESH_KNIFE_MESH,
        EMP_MESH_SILENCE_MESH,
        EMP_MESH_SCOPE_MESH,
        EMP_MESH_MAGAZINE_MESH,
        EMP_MESH_ALL_PART
    }
}
