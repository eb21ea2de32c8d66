using Gameplay;
using UnityEngine;

/// <summary>
/// The login and register panel of the test login: a typed name and password, which the login
/// window reads when its login or register button is clicked.
/// </summary>
public class AccountDialogDevTest : MonoBehaviour
{
    /// <summary>The view the login actions ask for when the window has a current account.</summary>
    public const int ViewCurrentAccount = 2005;
    /// <summary>The view the login actions ask for when no account is logged in.</summary>
    public const int ViewNoAccount = 2006;

    public UIInput NameInput;
    public UIInput PasswordInput;

    /// <summary>
    /// Sent by the login actions when the panel opens: the current account fills the inputs, or
    /// they start empty.
    /// </summary>
    public void OnPopulateView(int view)
    {
        UserAccount account = null;
        if (view == ViewCurrentAccount)
        {
            account = BehaviourLocator<LoginWindow, UISystem.LoginBhvr>.GetInstance().currentAccount;
        }
        NameInput.value = account != null ? account.UserName : string.Empty;
        PasswordInput.value = account != null ? account.Password : string.Empty;
    }
}
