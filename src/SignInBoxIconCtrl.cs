/*
 * Shows one cumulative sign-in reward box as open, closed or claimable for a given day count, and
 * handles clicks on it. SetDays must run first: it wires the click handler and stores needDays.
 * OnSignInBoxClick then uses needDays to look up the box and either request the reward or show its
 * contents.
 */
using CSVData;
using Gameplay;
using UnityEngine;

public class SignInBoxIconCtrl : MonoBehaviour
{
    public GameObject Open;

    public GameObject Close;

    public GameObject KeLingQu;

    /// <summary>
    /// Added once, on the first SetDays call, so repeated calls don't stack handlers.
    /// </summary>
    private UIButtonMessage msg;

    private uint needDays;

    public void SetDays(uint days)
    {
        if (this.msg == null)
        {
            this.msg = base.gameObject.AddComponent<UIButtonMessage>();
            this.msg.target = base.gameObject;
            this.msg.functionName = "OnSignInBoxClick";
        }
        this.needDays = days;
        // A claimed box is drawn open with no claim badge; an unclaimed one is drawn closed and
        // shows the badge only when the sum sign-in is available.
        if (GameContext.GetPlayerData().GetSignIn().IsSumSignGotten((int)this.needDays))
        {
            this.SetState(true);
            this.KeLingQu.SetActive(false);
        }
        else
        {
            this.SetState(false);
            bool active = GameContext.GetPlayerData().GetSignIn().IsSumSignInAvailable(days);
            this.KeLingQu.SetActive(active);
        }
    }

    public void SetState(bool isOpen)
    {
        this.Open.SetActive(isOpen);
        this.Close.SetActive(!isOpen);
    }

    public void OnSignInBoxClick()
    {
        // A missing box or missing item data is logged and the click is ignored.
        NewSignInCsv.SignInBoxData signInBoxDataByReqDays = NewSignInCsv.Instance.GetSignInBoxDataByReqDays(this.needDays);
        if (signInBoxDataByReqDays == null)
        {
            Debug.LogError(this.needDays + " SigninBox = null");
            return;
        }
        ItemPropGift.SignInBoxData boxData = ItemPropGift.Instance.GetBoxData(signInBoxDataByReqDays.RewardTypeId);
        ItemBaseData itemData = ItemBaseCsv.Instance.GetItemData(signInBoxDataByReqDays.RewardTypeId);
        if (itemData == null)
        {
            Debug.LogError(signInBoxDataByReqDays.RewardTypeId + " ItemBase=null");
            return;
        }
        // Only an available, unclaimed box sends a claim request; claimed boxes and boxes not yet
        // available just show the reward preview.
        if (GameContext.GetPlayerData().IsSumSignInAvailable(this.needDays))
        {
            if (GameContext.GetPlayerData().IsSumSignGotten((int)this.needDays))
            {
                BehaviourLocator<GiftBagWindow, GiftBagBhvr>.GetInstance().ShowSignInBox(boxData, (int)this.needDays);
            }
            else
            {
                ChatRequester.RequestSumSignInReward(this.needDays);
            }
        }
        else
        {
            BehaviourLocator<GiftBagWindow, GiftBagBhvr>.GetInstance().ShowSignInBox(boxData, (int)this.needDays);
        }
    }
}
