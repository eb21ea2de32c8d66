/// <summary>
/// The grid of chat lines; it lays its children out as a UIGrid does.
/// </summary>
public class ChatGrid : UIGrid
{
}
