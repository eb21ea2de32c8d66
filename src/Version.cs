/// <summary>
/// Holds the version as four mutable static ints; Minor starts at zero.
/// </summary>
public static class Version {
    public static int Minor;
    public static int Major = 7;
    public static int Release = 13;
    public static int Build = 17828;
}
