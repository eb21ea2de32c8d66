using UISystem;

/// <summary>
/// The widgets of the SignInGetPanel window's prefab.
/// </summary>
public class SignInGetBhvr : UIBehavior
{
}
