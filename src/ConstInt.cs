/// <summary>
/// Integer sentinels.
/// </summary>
public static class ConstInt
{
    /// <summary>
    /// An id no table uses, for "nothing chosen yet".
    /// </summary>
    public const int MaxID = int.MaxValue;
}
