/*
 * Grid version of the friend row. SetData takes the list type from its caller, sets the four
 * button groups and the give button from the FriendInfo flags, and asks the server for the
 * friend's properties. It then fills the display from whatever GameContext already caches. Unlike
 * the endless row it keeps no countdown, and its agree, refuse and give handlers only send
 * requests without touching local state.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;


public class FriendItem : UIGridChildItem
{

    public UILabel FriendName;
    public UILabel RoleLevel;
    public UILabel Power;
	public UILabel Defen;
	public GameObject FriendBtnObj;
    public GameObject RequestFriendBtnObj;
    public GameObject ApplayFriendBtnObj;
    public GameObject PushFriendBtnObj;
    public UISprite  VipIcon;
    public UISprite   HeadIcon;
    public UISprite   HeadBack;

    public GameObject GiveBtnBoj;
    public GameObject GiveFinishBoj;

    public BaseData.FriendInfo Info = new BaseData.FriendInfo();
    List<GameObject> friendsList = new List<GameObject>(); //所有好友列表

    public void SetData(BaseData.FriendInfo info, ERFriendType type)
    {
        Info = info;

        switch (type)
        {
            case ERFriendType.ERFriend:
                FriendBtnObj.SetActive(true);
                RequestFriendBtnObj.SetActive(false);
                ApplayFriendBtnObj.SetActive(false);
                PushFriendBtnObj.SetActive(false);
                break;
            case ERFriendType.ERRequest:
                FriendBtnObj.SetActive(false);
                RequestFriendBtnObj.SetActive(true);
                ApplayFriendBtnObj.SetActive(false);
                PushFriendBtnObj.SetActive(false);
                break;
            case ERFriendType.ERApplay:
                FriendBtnObj.SetActive(false);
                RequestFriendBtnObj.SetActive(false);
                ApplayFriendBtnObj.SetActive(true);
                PushFriendBtnObj.SetActive(false);
                break;
            case ERFriendType.ERPushFriend:
                FriendBtnObj.SetActive(false);
                RequestFriendBtnObj.SetActive(false);
                ApplayFriendBtnObj.SetActive(false);
                PushFriendBtnObj.SetActive(true);
                break;
        }
        // mIsEnergy chooses the give button over the finished marker. mIsGiveEnergy separately
        // disables the give button's BoxCollider, so the button can be visible but not clickable.
        if (info.mIsEnergy)
        {
            GiveBtnBoj.SetActive(true);
            GiveFinishBoj.SetActive(false);
        }
        else
        {
            GiveBtnBoj.SetActive(false);
            GiveFinishBoj.SetActive(true);
        }
        if (info.mIsGiveEnergy)
        {
            GiveBtnBoj.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GiveBtnBoj.GetComponent<BoxCollider>().enabled = true;
        }
        // The request goes out before UpdateAllInfo, which reads only cached data. A friend with
        // nothing cached yet shows cleared fields until UpdateAllInfo is called again.
        ChatRequester.RequestFriendProperty(info.Cid);
        UpdateAllInfo();
        this.gameObject.SetActive(true);
    }


    /// <summary>
    /// A missing cache entry blanks name, power and level, hides the VIP icon and clears both
    /// portrait sprites.
    /// </summary>
    public void UpdateAllInfo()
    {
		if (Info == null)
			return ;
        BaseData.PlayerFullInfo full = GameContext.GetInstance().GetFriendProperty(Info.Cid, null);

        if (full != null)
        {

            FriendName.text = full.mCName;
            Power.text = full.mAttack.ToString();
            Defen.text = full.mDefen.ToString();
            RoleLevel.text = full.mLevel.ToString();

            CSVData.CharVip.VipInfo vipData = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(full.mVLevel);
            if (vipData != null)
            {
                VipIcon.gameObject.SetActive(true);
                UISystem.UITools.FillSprite(VipIcon, vipData.Icon);
            }
            else
            {
                VipIcon.gameObject.SetActive(false);
            }

            if (full.mHead != null)
                UISystem.UITools.FillSprite(HeadIcon, full.mHead.icon);
            else
                UISystem.UITools.FillSprite(HeadIcon, string.Empty);

            if (full.mFrame != null)
                UISystem.UITools.FillSprite(HeadBack, full.mFrame.icon);
            else
                UISystem.UITools.FillSprite(HeadBack, string.Empty);

        }
        else
        {
            FriendName.text = string.Empty;
            Power.text = string.Empty;
            RoleLevel.text = string.Empty;
            VipIcon.gameObject.SetActive(false);
            UISystem.UITools.FillSprite(HeadIcon, string.Empty);
            UISystem.UITools.FillSprite(HeadBack, string.Empty);
        }

    }
	
    public void OnClickLookUpBtn()
    {
        if(Info != null)
			BehaviourLocator<OtherInfo, UISystem.OtherInfoBhvr>.GetInstance().LookupInfoWindows(Info.Cid);
    }

    /// <summary>
    /// The confirmation message carries the friend name; OnSureDelete sends the delete only after
    /// the player confirms.
    /// </summary>
    public void OnClickDeleteBtn()
    {
        MessageBox.Event messageBoxCT = new MessageBox.Event(string.Format(StaticText.LoadString(StaticText.TextType.MessageMSG_DeleteMessage), Info.Name),
                                                     OnSureDelete,null,Info.Cid);
        MessageBox.Show(messageBoxCT);
    }

    /// <summary>
    /// Sends operation 0 for agree; the refuse handler below sends 1. Neither changes the row
    /// itself.
    /// </summary>
    public void OnClickAgreeBtn()
    {
        ChatRequester.RequestOperatFriend(Info.Cid, 0);
    }

    public void OnClickNoAgreeBtn()
    {
        ChatRequester.RequestOperatFriend(Info.Cid, 1);
    }

    public void OnClickRequestBtn()
    {
        ChatRequester.RequestRequestFriend(string.Empty, Info.Cid);
    }

    public void OnSureDelete(object param)
    {
        ChatRequester.RequestDeleteFriend(Info.Cid);
    }
    /// <summary>
    /// Checks only the daily limit: at or above FriendEnergyLimit it shows ENERGY_FULL; otherwise
    /// it sends the request and leaves the buttons unchanged.
    /// </summary>
    public void OnClickGiveBtn()
    {
        if (GameContext.GetInstance().EnergyToday >= LocalConfig.FriendEnergyLimit)
        {
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ENERGY_FULL));
        }
        else
        {
            ChatRequester.RequestSentEnergy(Info.Cid);
        }
    }

    public void OpenPrivateChatWin()
    {
        BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().OpenPrivateChatWin(Info.Cid);
    }
}
