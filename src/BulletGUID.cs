/// <summary>
/// Hands out bullet ids: every shot (or blast) gets a new one, and all hits of that shot carry it,
/// so kills by one bullet can be told apart.
/// </summary>
public static class BulletGUID
{
    private static long sLastId;

    public static long GenerateBulletGUID()
    {
        return ++sLastId;
    }
}
