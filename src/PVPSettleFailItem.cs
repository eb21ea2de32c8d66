/*
 * Fills one row for a player on the losing side of the PVP settlement screen and handles that
 * row's friend and report menus. SetData copies the head, name, kill/death count and weapon, keeps
 * the player's Cid for later requests, hides the head menu and adds the row to the settle view's
 * FailItems. CloseOtherHeadAdd walks VictoryItems and FailItems to close every open head menu
 * before this row opens its own.
 */
using UnityEngine;
using UISystem;
using Gameplay;

public class PVPSettleFailItem : EndlessItem
{
    public GameObject HeadAddObj;
    public UISprite Head;
    public UISprite Frame;
    public UILabel PlayerName;
    public UILabel KillDeadCount;
    public UISprite MainWeaponSprite;
    public GameObject ReportObj;
    public UIButton ReportBut;

    private PVPSettleFailData FailData;
    /// <summary>
    /// Player id used for the friend request and for the reports.
    /// </summary>
    private uint Cid;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // The provider must be a PVPSettleFailData. Any other type gives null here, and the next
        // line throws.
        FailData = dataOffer as PVPSettleFailData;
        UITools.FillSprite(Head, FailData.Head);
        UITools.FillLabel(PlayerName, FailData.PlayerName);
        UITools.FillLabel(KillDeadCount, FailData.KillDeadCount);
        UITools.FillSprite(MainWeaponSprite, FailData.MainWeapon);
        Cid = FailData.Cid;
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
        // The row is added again on every SetData call; the shared list is what CloseOtherHeadAdd
        // walks.
        BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().FailItems.Add(this);
    }

    #region Head
    public void ClickHeadAdd()
    {
        // This also closes this row's own menu, so whenever VictoryItems is not empty the toggle
        // below always opens it.
        CloseOtherHeadAdd();
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
        else
        {
            UITools.SetActive(HeadAddObj, true);
        }
    }

    public void ClickAddFriend()
    {
        // If Cid is already a friend, the row shows a notice and closes the menu without sending a
        // request.
        foreach (var data in GameContext.GetInstance().GetFriends().Keys)
        {
            if (data == Cid)
            {
                if (HeadAddObj.activeInHierarchy)
                {
                    UITools.SetActive(HeadAddObj, false);
                }
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ALREADYFRIEND));
                return;
            }
        }
        ChatRequester.RequestRequestFriend(string.Empty, Cid);
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
    }

    private void CloseOtherHeadAdd()
    {
        // An empty VictoryItems returns before FailItems is checked, which leaves any open
        // losing-side menus as they are.
        if (BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().VictoryItems.Count == 0)
        {
            return;
        }
        for (int i = 0; i < BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().VictoryItems.Count; i++)
        {
            if (BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().VictoryItems[i].HeadAddObj.activeInHierarchy)
            {
                UITools.SetActive(BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().VictoryItems[i].HeadAddObj, false);
            }
        }
        if (BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().FailItems.Count > 0)
        {
            for (int i = 0; i < BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().FailItems.Count; i++)
            {
                if (BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().FailItems[i].HeadAddObj.activeInHierarchy)
                {
                    UITools.SetActive(BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().FailItems[i].HeadAddObj, false);
                }
            }
        }
    }

    public void ClickReportPlayer()
    {
        if (ReportObj.activeInHierarchy)
        {
            UITools.SetActive(ReportObj, false);
        }
        else
        {
            UITools.SetActive(ReportObj, true);
        }
    }

    /// <summary>
    /// Each report handler sends its report type for Cid and then runs the shared OnClickReport.
    /// </summary>
    public void OnClickReportPlug()
    {
        ChatRequester.ReportCid(Cid, EReportType.PlugIn);
        OnClickReport();
    }
    public void OnClickReportAbuse()
    {
        ChatRequester.ReportCid(Cid, EReportType.Insult);
        OnClickReport();
    }
    public void OnClickReportInactive()
    {
        ChatRequester.ReportCid(Cid, EReportType.TooLongTimeInvisible);
        OnClickReport();
    }
    public void OnClickReport()
    {
        // Re-enables the report button, shows the report notice and closes the head menu.
        // ReportObj is left as it is.
        ReportBut.enabled = true;
        BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.REPORTTIP));
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
    }
    #endregion
}
