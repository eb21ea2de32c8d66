namespace GameBase
{
    /// <summary>
    /// The parts of a dropped weapon, with the values of their MeshAllPart slots (the bone names
    /// and the part meshes are indexed alike).
    /// </summary>
    public enum MeshPart
    {
        EMP_MESH_LOADING = MeshAllPart.EMP_MESH_LOADING,
        EMP_MESH_RELOADING = MeshAllPart.EMP_MESH_RELOADING,
        EMP_MESH_SHELL_MESH = MeshAllPart.EMP_MESH_SHELL_MESH,
        EMP_MESH_CLIP_MESH = MeshAllPart.EMP_MESH_CLIP_MESH,
        EMP_MESH_KNIFE_MESH = MeshAllPart.EMP_MESH_KNIFE_MESH,
        EMP_MESH_SILENCE_MESH = MeshAllPart.EMP_MESH_SILENCE_MESH,
        EMP_MESH_SCOPE_MESH = MeshAllPart.EMP_MESH_SCOPE_MESH,
        EMP_MESH_MAGAZINE_MESH = MeshAllPart.EMP_MESH_MAGAZINE_MESH
    }
}
