/*
 * Drives one row of the friends endless list. SetData takes a FriendInfo and reads the current
 * list type from the friends window to pick which of four button groups to show. It then sets up
 * the energy-gift buttons and fills name, stats, VIP and portrait from the full player data cached
 * in GameContext. Update runs a three-second countdown after an energy send, keyed on
 * Info.energyRemainTime, which OnClickGiveBtn stamps. Button handlers send friend requests through
 * ChatRequester, and delete asks for confirmation first.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;


public class FriendEndlessItem : EndlessItem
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

    public GameObject isCanSentEnergy;
    public GameObject hasSentEnergy;
    public UILabel remainTimeLabel;
    public GameObject refuceEnergy;
    /// <summary>
    /// Starts as an empty FriendInfo so Update has something to read before SetData; SetData
    /// replaces it with the result of its as cast.
    /// </summary>
    public BaseData.FriendInfo Info = new BaseData.FriendInfo();

    List<GameObject> friendsList = new List<GameObject>(); //所有好友列表
	
    public override void SetData(IEndlessDataProvider dataOffer)
    {
        Info = dataOffer as BaseData.FriendInfo;

        // The list type is shared state on the friends window, so every row shows the same button
        // group. A type outside the four cases leaves the groups as they were.
        ERFriendType type = BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().friendType;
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
        // With mIsGiveEnergy set, the refuse marker hides and mIsEnergy picks the send button over
        // the sent marker. Otherwise both hide and the refuse marker shows. Each toggle happens
        // only when every object it touches is assigned.
        if (Info.mIsGiveEnergy)
        {
            if (refuceEnergy != null)
            {
                refuceEnergy.gameObject.SetActive(false);
            }
            if (Info.mIsEnergy)
            {
                if (isCanSentEnergy != null)
                {
                    if (hasSentEnergy != null)
                    {
                        isCanSentEnergy.SetActive(true);
                        hasSentEnergy.SetActive(false);
                    }
                }

            }
            else
            {
                if (isCanSentEnergy != null)
                {
                    if (hasSentEnergy != null)
                    {
                        isCanSentEnergy.SetActive(false);
                        hasSentEnergy.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (refuceEnergy != null)
            {
                refuceEnergy.gameObject.SetActive(true);
                if (isCanSentEnergy != null)
                {
                    if (hasSentEnergy != null)
                    {
                        isCanSentEnergy.SetActive(false);
                        hasSentEnergy.SetActive(false);
                    }
                }
            }
        }
        UpdateAllInfo();
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Counts only while mIsGiveEnergy is set.
    /// </summary>
    public void Update()
    {
        if (Info.mIsGiveEnergy)
        {
            // Once three seconds have passed since energyRemainTime the send button comes back every frame, so
            // the timer label is not refreshed after that.
            if (DateTimeUtil.GetServerUnixTimeNow() - Info.energyRemainTime >= 3)
            {
                isCanSentEnergy.SetActive(true);
                hasSentEnergy.SetActive(false);
                return;
            }
            if(remainTimeLabel != null)
            {
                remainTimeLabel.gameObject.SetActive(true);
            }
            // Remaining seconds are three minus the elapsed seconds; a send stamped at 100 and
            // read at 101 shows 2.
            ShowTime(3 - ((uint)DateTimeUtil.GetServerUnixTimeNow() - Info.energyRemainTime));
        }
    }

    public void ShowTime(uint value)
    {
        if (remainTimeLabel != null)
        {
            remainTimeLabel.text = DateTimeUtil.SecondToString(value,DateTimeUtil.TimeLanguage.Chinese,DateTimeUtil.TimePrecision.Second);          
        }
    }

    /// <summary>
    /// Looks up the cached full info for the friend's Cid. When none is cached, name, power and
    /// level are blanked, the VIP icon is hidden and both portrait sprites are cleared.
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

            // A VIP level with no table entry hides the icon rather than keeping an earlier one.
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
    /// The confirmation text carries the friend name; the delete request goes out only from
    /// OnSureDelete once the player confirms.
    /// </summary>
    public void OnClickDeleteBtn()
    {
        MessageBox.Event messageBoxCT = new MessageBox.Event(string.Format(StaticText.LoadString(StaticText.TextType.MessageMSG_DeleteMessage), Info.Name),
                                                     OnSureDelete,null,Info.Cid);
        MessageBox.Show(messageBoxCT);
    }

    /// <summary>
    /// Agree sends operation 0 and refuse sends 1. Both drop the entry from local friend data and
    /// refresh the window effect at once, without waiting for a reply.
    /// </summary>
    public void OnClickAgreeBtn()
    {
        ChatRequester.RequestOperatFriend(Info.Cid, 0);
        GameContext.GetInstance().DeleteFriend(Info.Cid);
        BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().UpdateEffect();
    }
    
    public void OnClickNoAgreeBtn()
    {
        ChatRequester.RequestOperatFriend(Info.Cid, 1);
        GameContext.GetInstance().DeleteFriend(Info.Cid);
        BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().UpdateEffect();
    }

    public void OnClickRequestBtn()
    {
        ChatRequester.RequestRequestFriend(string.Empty, Info.Cid);
    }

    /// <summary>
    /// Reads Info.Cid, not the param handed back by the message box.
    /// </summary>
    public void OnSureDelete(object param)
    {
        ChatRequester.RequestDeleteFriend(Info.Cid);
    }
    /// <summary>
    /// When mIsGiveEnergy is clear, a gift to anyone other than the player's own CharID is refused
    /// with ENERGY_CANNOT. Past that check, EnergyToday must stay below FriendEnergyLimit.
    /// </summary>
    public void OnClickGiveBtn()
    {
        if (!Info.mIsGiveEnergy)
        {
            if (Info.Cid != GameContext.GetInstance().CharID)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ENERGY_CANNOT));
                return;
            }
            
        }
        
        if (GameContext.GetInstance().EnergyToday >= LocalConfig.FriendEnergyLimit)
        {
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ENERGY_FULL));
        }
        else
        {
            // The buttons flip and the timestamp is set before the request goes out, which starts
            // the Update countdown immediately.
            isCanSentEnergy.SetActive(false);
            hasSentEnergy.SetActive(true);
            Info.energyRemainTime = (uint) DateTimeUtil.GetServerUnixTimeNow();
            ChatRequester.RequestSentEnergy(Info.Cid);
        }
    }

    public void OpenPrivateChatWin()
    {
        BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>.GetInstance().OpenPrivateChatWin(Info.Cid);
    }

    public void SendEnergyScuess()
    {
        BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ENERGY_SUCCESS));
    }
}
