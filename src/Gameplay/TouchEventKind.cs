namespace Gameplay
{
    /// <summary>
    /// The gesture a touch input event belongs to.
    /// </summary>
    public enum TouchEventKind
    {
    }
}
