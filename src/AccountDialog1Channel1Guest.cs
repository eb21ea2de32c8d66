using UnityEngine;

/// <summary>
/// The account panel with one channel button and the guest entry; a click on the channel button
/// raises eventChannelBtnClick.
/// </summary>
public class AccountDialog1Channel1Guest : MonoBehaviour
{
    public UILabel ChannelBtnName;

    public event System.Action eventChannelBtnClick;

    /// <summary>
    /// Sent by the login actions when the panel opens: with a current account (2005) the channel
    /// button names it, otherwise it offers the channel's login.
    /// </summary>
    public void OnPopulateView(int view)
    {
        Gameplay.UserAccount account = Gameplay.BehaviourLocator<Gameplay.LoginWindow, UISystem.LoginBhvr>.GetInstance().currentAccount;
        if (view == AccountDialogDevTest.ViewCurrentAccount && account != null)
        {
            UISystem.UITools.FillLabel(ChannelBtnName, UISystem.ASLoginName.GetASAccountName(account.ASType));
        }
        else
        {
            UISystem.UITools.FillLabel(ChannelBtnName, UISystem.ASLoginName.GetASLoginName());
        }
    }

    /// <summary>Sent by the channel button (UIButtonMessage).</summary>
    public void OnChannelBtnClick()
    {
        if (eventChannelBtnClick != null)
        {
            eventChannelBtnClick();
        }
    }
}
