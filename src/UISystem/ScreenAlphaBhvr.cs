namespace UISystem
{
    /// <summary>
    /// The widgets of the ScreenAlphaPanel window's prefab.
    /// </summary>
    public class ScreenAlphaBhvr : UIBehavior
    {
    }
}
