using UnityEngine;

/// <summary>
/// The login and register panel of the test login.
/// </summary>
public class AccountDialogDevTest : MonoBehaviour
{
}
