namespace Gameplay
{
    /// <summary>
    /// Which kind of input an IInputEvent carries.
    /// </summary>
    public enum InputEventType
    {
        Touch,
        Key,
    }
}
