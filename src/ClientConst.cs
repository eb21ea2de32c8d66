/// <summary>
/// Fixed numbers of the client.
/// </summary>
public static class ClientConst
{
    public const int SECOND_OF_DAY = 24 * 60 * 60;
}
