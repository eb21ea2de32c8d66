using UnityEngine;
using UISystem;

/// <summary>
/// The widgets of the ShowBoxRewardsPanel window's prefab.
/// </summary>
public class ShowBoxRewardsBhvr : UIBehavior
{
    public GameObject OneChouObj;
    public GameObject TenChouObj;
    public GameObject TenLabel;
    public GameObject OneLabel;
    public GameObject ButtonSetActive;
    public GameObject SoundButton;
    public UILabel ExpCount;
    public OpenedWinItem[] OnesItems;
    public OpenedWinItem[] TensItems;
    public Animation ButtonAnimation;

    /// <summary>Plays the buttons' animation.</summary>
    public void ButtonAnimationPlay()
    {
        ButtonAnimation.Play();
    }
}
