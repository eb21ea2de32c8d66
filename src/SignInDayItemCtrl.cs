/*
 * Draws one day of the monthly sign-in calendar and, on press, moves the shared tip to that day's
 * anchor and loads its info. SetData stores the day, attaches the press handlers once, and fills
 * the icon, count, VIP bonus and claimed state from NewSignInCsv and player data.
 */
using CSVData;
using Gameplay;
using UISystem;
using UnityEngine;

public class SignInDayItemCtrl : MonoBehaviour
{
    public GameObject Gotten;

    public GameObject DoubleBonus;

    public UILabel VipBonusLabel;

    public UISprite ItemIcon;

    public UILabel ItemNumber;

    private UIButtonMessage msg;

    private UIPlayTween mss;

    public GameObject goPiece;

    /// <summary>
    /// One-based day index: OnItemInfoClick reads TipPosition[day - 1], so day 1 uses anchor 0 and
    /// day 0 would fall outside the array.
    /// </summary>
    private int day;

    public void SetData(int day)
    {
        this.day = day;
        if (this.msg == null)
        {
            this.msg = base.gameObject.AddComponent<UIButtonMessage>();
            this.msg.target = base.gameObject;
            this.msg.functionName = "OnItemInfoClick";
            this.msg.trigger = UIButtonMessage.Trigger.OnPress;
        }
        // The tween targets the panel's shared Tip, so every day item animates the same object
        // when pressed.
        if (this.mss == null)
        {
            this.mss = base.gameObject.AddComponent<UIPlayTween>();
            this.mss.tweenTarget = BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().GetBhvr().Tip;
            this.mss.trigger = AnimationOrTween.Trigger.OnPress;
        }
        NewSignInCsv.SignInDayInfo dayInfoByDayIndex = NewSignInCsv.Instance.GetDayInfoByDayIndex((uint)day);
        // The VIP bonus badge needs both a nonzero BonusReqLevel and a VIP player.
        if (dayInfoByDayIndex.BonusReqLevel > 0u && GameContext.GetPlayerData().IsVip)
        {
            this.DoubleBonus.SetActive(true);
            this.VipBonusLabel.text = dayInfoByDayIndex.BonusDesc;
        }
        else
        {
            this.DoubleBonus.SetActive(false);
        }
        string iconByItemId = ItemBaseCsv.Instance.GetIconByItemId(dayInfoByDayIndex.RewardTypeId, true);
        if (dayInfoByDayIndex.RewardUlId % 16u == 0u)
        {
            this.goPiece.SetActive(true);
        }
        else
        {
            this.goPiece.SetActive(false);
        }
        UITools.FillSprite(this.ItemIcon, iconByItemId);
        // Shown as X followed by the count, e.g. X5 for a count of 5.
        this.ItemNumber.text = "X" + dayInfoByDayIndex.RewardCount;
        bool active = GameContext.GetPlayerData().IsMonthSignGotten(day);
        this.Gotten.SetActive(active);
    }

    public void OnItemInfoClick()
    {
        BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().GetBhvr().Tip.transform.position = BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().GetBhvr().TipPosition[this.day - 1].position;
        BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance().GetBhvr().itemInfo.SetData(this.day);
    }
}
