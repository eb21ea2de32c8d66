namespace Gameplay
{
    /// <summary>
    /// The state of the key in a key input event.
    /// </summary>
    public enum KeyState
    {
    }
}
