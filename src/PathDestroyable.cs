/// <summary>
/// An obstacle standing on a movement path; the entity walking the path keeps the one it meets
/// (EntityState.CurrentPathDestroyable).
/// </summary>
public class PathDestroyable : Destroyable
{
}
