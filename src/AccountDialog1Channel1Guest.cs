using UnityEngine;

/// <summary>
/// The account panel with one channel button and the guest entry; a click on the channel button
/// raises eventChannelBtnClick.
/// </summary>
public class AccountDialog1Channel1Guest : MonoBehaviour
{
    public UILabel ChannelBtnName;

    public event System.Action eventChannelBtnClick;

    /// <summary>Sent by the channel button (UIButtonMessage).</summary>
    public void OnChannelBtnClick()
    {
        if (eventChannelBtnClick != null)
        {
            eventChannelBtnClick();
        }
    }
}
