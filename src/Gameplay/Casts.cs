namespace Gameplay
{
    /// <summary>
    /// Cast helper: hands a value back as a plain object for the caller's cast.
    /// </summary>
    public sealed class Casts
    {
        public static object AsObject(object value)
        {
            return value;
        }
    }
}
