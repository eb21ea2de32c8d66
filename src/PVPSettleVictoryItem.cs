/*
 * Fills one row for a player on the winning side of the PVP settlement screen, with the same
 * friend and report menus as the losing-side row. SetData also checks whether the row is the local
 * player. Your own row shows MySprite and black text and hides the add-friend sprite; other
 * players get OtherSprite, blue text and the add sprite. Each row is added to the settle view's
 * VictoryItems. CloseOtherHeadAdd walks VictoryItems and FailItems to close every open head menu
 * before a row opens its own.
 */
using UnityEngine;
using UISystem;
using Gameplay;

public class PVPSettleVictoryItem : EndlessItem
{
    public UISprite MySprite;
    public UISprite OtherSprite;
    public GameObject HeadAddObj;
    public UISprite Head;
    public UISprite Frame;
    public UILabel PlayerName;
    public UILabel KillDeadCount;
    public UISprite MainWeaponSprite;
    public GameObject AddSprite;
    public GameObject ReportObj;
    public UIButton ReportBut;

    private PVPSettleVictoryData VictoryData;
    private uint Cid = 0;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // The provider must be a PVPSettleVictoryData. Any other type gives null, and the next
        // line throws.
        VictoryData = dataOffer as PVPSettleVictoryData;
        UITools.FillSprite(Head, VictoryData.Head);
        UITools.FillLabel(PlayerName, VictoryData.PlayerName);
        UITools.FillLabel(KillDeadCount, VictoryData.KillDeadCount);
        UITools.FillSprite(MainWeaponSprite, VictoryData.MainWeapon);
        Cid = VictoryData.Cid;
        // The local id comes from the main character pawn if there is one, otherwise from the
        // player command object. If neither exists it stays 0, and a row whose Cid is 0 is then
        // treated as your own.
        uint mMyCid = 0;
        NetGame.Player.NetPlayerPawnBase localPlayer = NetGame.NetShortcut.GetMainChar();
        if (localPlayer != null)
        {
            mMyCid = localPlayer.Cid;
        }
        else
        {
            NetGame.Player.NetPlayerCmd playerCmd = NetGame.NetShortcut.GetPlayerCmd();
            if (playerCmd != null)
            {
                mMyCid = playerCmd.Cid;
            }
        }
        if (Cid == mMyCid)
        {
            UITools.SetActive(AddSprite, false);
            UITools.SetActive(MySprite.gameObject, true);
            UITools.SetActive(OtherSprite.gameObject, false);
            UITools.FillColor(PlayerName, Color.black);
            UITools.FillColor(KillDeadCount, Color.black);
        }
        else
        {
            UITools.SetActive(AddSprite, true);
            UITools.SetActive(MySprite.gameObject, false);
            UITools.SetActive(OtherSprite.gameObject, true);
            UITools.FillColor(PlayerName, Color.blue);
            UITools.FillColor(KillDeadCount, Color.blue);
        }
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
        // The row is added on every SetData call; both row types close menus through this list.
        BehaviourLocator<PvpSettleView, PVPSettleBhvr>.GetInstance().VictoryItems.Add(this);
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
        // An empty VictoryItems returns before FailItems is checked.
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
        // Re-enables the report button, shows the report notice and closes the head menu, leaving
        // ReportObj as it is.
        ReportBut.enabled = true;
        BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.REPORTTIP));
        if (HeadAddObj.activeInHierarchy)
        {
            UITools.SetActive(HeadAddObj, false);
        }
    }
    #endregion
}
