/// <summary>
/// Marks a pawn whose name is shown above it.
/// </summary>
public interface IShowPawnName
{
}
