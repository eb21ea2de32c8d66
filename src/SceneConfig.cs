/// <summary>
/// The scenes by name: the opening scene that boot loads once the tables are in (a wide-screen
/// layout, and one for old 4:3 screens), and the login and hall levels.
/// </summary>
public static class SceneConfig
{
    public const string OpeningScene = "OpeningScene";
    public const string OpeningScene_n = "OpeningScene_n";
    public const string LoginScene = "Login";
    public const string HallScene = "Hall";
}
