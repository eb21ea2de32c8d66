/// <summary>
/// The boot progress bar: installing fills the first part, memory set-up the next and the table
/// load the rest; the package size is the count shown beside it.
/// </summary>
public static class Consts
{
    public const float InitProgress = 0f;
    public const float InstallProgress = 0.6f;
    public const float MemInitProgress = 0.1f;
    public const float InitCsvProgress = 0.3f;
    public const int InstallSize = 100;
}
