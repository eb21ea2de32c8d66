/*
 * Renders one row of the endless-mode weekly ranking: the rank number and top-three icon, a
 * current or historic score, the player's name, head, weapon and VIP icons, and the energy gift
 * controls. SetData reads the tab selected on the PK rank panel to choose a layout, then calls
 * SetDataInfo, which stores Cid and calls UpdateInfo. UpdateInfo reads cached player info or
 * requests it with Handler as the callback, so the row refills when it arrives. It also sets the
 * gift state from the friends dictionary. Update then runs a 24-hour countdown from startTime
 * while isReceive is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoEndRankItem : EndlessItem
{
    #region component
    public UILabel RankIndex;
    public UILabel Name;

    public UILabel Score;
    public UISprite HeadIcon;
    public List<GameObject> TopObj;

    public UISprite StaleData;

    public UISprite weaponIcon;

    public GameObject goSendEnergy;

    public UISprite vipIcon;
    public GameObject goMakerSelf;
    public UILabel remainTimeLabel;
    private float remainTime = 0f;
	/// <summary>
	/// Player id of this row, set by SetDataInfo; UpdateInfo and every button handler act on it.
	/// </summary>
	private int Cid;
    private uint Rank;

    /// <summary>
    /// Gift controls. isCanSend and HasSend are switched as a pair, with at most one shown, and
    /// acceptEnergy and refuceEnergy mark accepting or refusing.
    /// </summary>
    public GameObject SendEnergyOnFriend, isCanSend, HasSend, acceptEnergy, refuceEnergy;

    /// <summary>
    /// Top-three icons indexed by zero-based rank 0 to 2; SetData hides all of them before lighting
    /// one.
    /// </summary>
    public GameObject[] rankIcon;
    public GameObject newScore, oldScore;
    public UILabel historyScore, lastWeekNumber;

    public GameObject lastWeekScore;
    public UISprite changeColor;
    /// <summary>
    /// Mirrors the friend's mIsGiveEnergy flag and gates the countdown in Update.
    /// </summary>
    private bool isReceive = false;
    /// <summary>
    /// Copy of mRank; the last-week branch turns it into a positive one-based rank.
    /// </summary>
    private int tempIndex;
	#endregion
    /// <summary>
    /// Server Unix time the 24-hour countdown runs from, replaced from the friend's
    /// energyRemainTime or by OnClickGiveBtn.
    /// </summary>
    uint startTime = 2016110067;

	#region method
	/// <summary>
	/// When CurrentButton is 0, mRank is zero-based and the first three rows get a rank icon. In the other
	/// mode a negative mRank marks a last-week entry whose absolute value is already the one-based
	/// rank; for example -2 shows "2" with rankIcon[1].
	/// </summary>
	public override void SetData(IEndlessDataProvider dataOffer)
    {
        // Expects a WeekNoEndRankData provider, because item is dereferenced on the next line.
        WeekNoEndRankData item = dataOffer as WeekNoEndRankData;
        tempIndex = item.mRank;
        // All rank icons are hidden first so that no icon from earlier data stays lit.
        for (int i = 0; i < rankIcon.Length;i++ )
        {
            rankIcon[i].SetActive(false);          
        }

        if (Gameplay.BehaviourLocator<Gameplay.PKRankKey, PKRankBhvr>.GetInstance().CurrentButton == 0)
        {
            // Tab 0 hides the last-week block and the send-energy object.
            lastWeekScore.SetActive(false);
            if (tempIndex >= 0 && tempIndex < 3)
            {
                rankIcon[tempIndex].SetActive(true);
            }
            // A score of 0 or less shows the old-score block in green; a positive score shows the
            // new-score block.
            if (item.mRankValue <= 0)
            {
                oldScore.SetActive(true);
                newScore.SetActive(false);
                changeColor.color = new Color32(152, 179, 51, 255);
            }
            else
            {
                oldScore.SetActive(false);
                newScore.SetActive(true);
                changeColor.color = new Color32(143, 76, (byte)Gameplay.ConstantTable.ayn(122064), 255);
            }
            if (goSendEnergy != null)
            {
                goSendEnergy.SetActive(false);
            }
            // Zero-based mRank 0 is displayed as "1".
            RankIndex.text = (item.mRank + 1).ToString();
            if (item.mRankValue <= 0)
            {

                // With no current score, the own row shows the best kill count from the local
                // context, and other rows use mNoEndScore from GetOtherPlayerInfo called with no
                // callback.
                if (item.mCid == Gameplay.GameContext.GetInstance().Cid)
                {
                    historyScore.text = Gameplay.GameContext.GetInstance().GetNoEndMaxKill().ToString();
                }
                else
                {
                    historyScore.text = Gameplay.GameContext.GetInstance().GetOtherPlayerInfo((uint)item.mCid, null).mNoEndScore.ToString();
                }
            }
            else
            {
                Score.text = item.mRankValue.ToString();
            }
        }
        else
        {
            if (tempIndex < 0)
            {
                // Both branches of this mode show the last-week and new-score blocks and switch
                // the colour to red.
                oldScore.SetActive(false);
                lastWeekScore.SetActive(true);
                changeColor.color = new Color32(255, 65, 65, 255);
                newScore.SetActive(true);
                tempIndex = Mathf.Abs(tempIndex);
                // Last-week rows put mRankValue into the history and last-week labels instead of
                // Score.
                historyScore.text = item.mRankValue.ToString();
                lastWeekNumber.text = item.mRankValue.ToString();
                RankIndex.text = (tempIndex).ToString();
                // After Abs, tempIndex 3 lights rankIcon[2], the third icon; 4 gives index 3, so
                // no icon is lit.
                if (((tempIndex - 1) < 3) && ((tempIndex - 1) >= 0))
                {
                    rankIcon[tempIndex - 1].SetActive(true);
                }
            }
            else
            {
                oldScore.SetActive(false);
                lastWeekScore.SetActive(true);
                changeColor.color = new Color32(255, 65, 65, 255);
                newScore.SetActive(true);
                Score.text = item.mRankValue.ToString();
                // A non-negative mRank in this mode is still zero-based, so 0 shows "1".
                RankIndex.text = (tempIndex + 1).ToString();

                if (tempIndex < 3 && tempIndex >= 0)
                {
                    rankIcon[tempIndex].SetActive(true);
                }
            }
            // Unlike tab 0, this mode shows the send-energy object.
            if (goSendEnergy != null)
            {
                goSendEnergy.SetActive(true);
            }
        }
        // SetDataInfo treats mRank as zero-based for TopObj, so rank 0 lights TopObj[0].
        SetDataInfo(item);        
    }

    /// <summary>
    /// Formats a count of seconds with Chinese time words, to seconds precision, into the countdown
    /// label.
    /// </summary>
    public void ShowTime(uint value)
    {
        remainTimeLabel.text = DateTimeUtil.SecondToString(
            value,
            DateTimeUtil.TimeLanguage.CHINESE,
            DateTimeUtil.TimePrecision.SECOND);
    }

    /// <summary>
    /// Runs every frame but does work only while isReceive is true.
    /// </summary>
    public void Update()
    {

        if (isReceive)
        {

            // If startTime is 1000 and server time is 50000, 49000 seconds have passed, which is
            // under 86400, so ShowTime gets 37400. The subtraction is on uint values, so a
            // startTime later than server time wraps to a large number and takes the expired
            // branch.
            if ((uint)DateTimeUtil.GetServerUnixTimeNow() - startTime >= 60 * 60 * 24)
            {
                // Once 24 hours have passed the countdown hides, and for other players' rows both
                // send buttons hide.
                remainTimeLabel.gameObject.SetActive(false);
                if (Cid != Gameplay.GameContext.GetInstance().Cid)
                {
                    isCanSend.SetActive(false);
                    HasSend.SetActive(false);
                }                
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                ShowTime(60 * 60 * 24 - ((uint)DateTimeUtil.GetServerUnixTimeNow() - startTime));
            }
            
        }
    }

    /// <summary>
    /// A null item does nothing. Otherwise it stores Cid, lights at most one TopObj, toggles the
    /// stale marker, refreshes the row through UpdateInfo and then activates it.
    /// </summary>
    public void SetDataInfo(WeekNoEndRankData item)
    {
        if (item != null)
        {
            Cid = item.mCid;
            // Null entries in TopObj are skipped both here and below.
            for (int i = 0; i < TopObj.Count; i++)
            {
                if (TopObj[i] != null)
                {
                    TopObj[i].SetActive(false);
                }
            }
            // Negative last-week ranks and ranks past the end of the list light no TopObj.
            if (item.mRank < TopObj.Count && item.mRank >= 0)
            {
                if (TopObj[item.mRank] != null)
                {
                    TopObj[item.mRank].SetActive(true);
                }
            }
            // mTimeOut 1 shows the stale-data marker; any other value hides it.
            if (item.mTimeOut == 1)
            {
                if (StaleData != null)
                    StaleData.gameObject.SetActive(true); 
            }
            else
            {
                if (StaleData != null)
                    StaleData.gameObject.SetActive(false);
            }
            UpdateInfo();
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs from SetDataInfo and again from Handler when missing player info arrives, so each step
    /// only sets state.
    /// </summary>
    public void UpdateInfo()
    {
        if (goMakerSelf != null)
        {
            // The own row shows the self marker and the player's own accept or refuse choice.
            if (Cid == Gameplay.GameContext.GetInstance().Cid)
            {
                goMakerSelf.SetActive(true);
                // g_EnergyRule holds the player's own choice: 1 means accept energy, 2 means refuse (see
                // ReceiveEnergy and RefuceEnergy).
                if (Gameplay.GameContext.GetInstance().g_EnergyRule == 1)
                {
                    acceptEnergy.SetActive(true);
                    refuceEnergy.SetActive(false);
                }
                else
                {
                    acceptEnergy.SetActive(false);
                    refuceEnergy.SetActive(true);
                }
                // The own row never shows send buttons, and its weapon icon first comes from the
                // locally equipped weapon.
                isCanSend.SetActive(false);
                HasSend.SetActive(false);
                RefreshWeapon();
            }
            else
            {
                goMakerSelf.SetActive(false);
            }
        }
        // If no cached info exists, the else branch passes Handler as the callback and name and
        // icons keep their old values until it fires.
        BaseData.PlayerFullInfo data = Gameplay.GameContext.GetInstance().GetPlayerInfo((uint)Cid);
        if (data != null)
        {
            Name.text = data.mCName;
            if (data.mHead != null)
            {
                UISystem.UITools.FillSprite(HeadIcon, data.mHead.btd);
            }
            // For the own row this can overwrite the icon that RefreshWeapon has just set.
            if (data.mainWeapon != null)
            {
                UISystem.UITools.FillSprite(weaponIcon, data.mainWeapon.ItemBase.bte);
            }
            // A VIP level with no table entry leaves vipIcon as it was; it does not hide it.
            CSVData.CharVip.VipInfo vipInfo = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(data.mVLevel);
            if (vipInfo != null)
            {
                if (vipIcon != null)
                {
                    vipIcon.gameObject.SetActive(true);
                    UISystem.UITools.FillSprite(vipIcon, vipInfo.Icon);
                }
            }
        }
        else
        {
            Gameplay.GameContext.GetInstance().GetOtherPlayerInfo((uint)Cid, Handler);
        }


        // The gift state is changed only when the server data container exists.
        if (Gameplay.GameContext.GetInstance().GetSeverDataContainer() != null)
        {
            // The gift state is set for other players found in this dictionary; for rows not in it
            // the countdown and send buttons are cleared.
            if(Gameplay.GameContext.GetInstance().GetSeverDataContainer().GetFriends().ContainsKey((uint)Cid))
            {

                // The own row, even when found in the dictionary, keeps the state set above.
                if(Cid != Gameplay.GameContext.GetInstance().Cid)
                {
                    // A true flag makes Update start counting down from the startTime set below.
                    isReceive = Gameplay.GameContext.GetInstance().GetSeverDataContainer().GetFriends()[(uint)Cid].mIsGiveEnergy;
                    if (Gameplay.GameContext.GetInstance().GetSeverDataContainer().GetFriends()[(uint)Cid].mIsGiveEnergy)
                    {
                        refuceEnergy.SetActive(false);
                        acceptEnergy.SetActive(true);
                        startTime = Gameplay.GameContext.GetInstance().GetSeverDataContainer().GetFriends()[(uint)Cid].energyRemainTime;
                        // IsFriend decides whether energy can still be sent to this player; otherwise
                        // the row shows it as already sent.
                        if (Gameplay.GameContext.GetInstance().IsFriend((uint)Cid))
                        {
                            isCanSend.SetActive(true);
                            HasSend.SetActive(false);
                        }
                        else
                        {
                            isCanSend.SetActive(false);
                            HasSend.SetActive(true);
                        }
                    }
                    else
                    {
                        // When the friend has not given energy, the refuse marker shows and both
                        // send buttons hide, while acceptEnergy keeps its previous state.
                        refuceEnergy.SetActive(true);
                        isCanSend.SetActive(false);
                        HasSend.SetActive(false);
                    }
                }
            }
            else
            {
                // Stops the countdown in Update and hides its label.
                isReceive = false;
                remainTimeLabel.gameObject.SetActive(false);
                if (Cid != Gameplay.GameContext.GetInstance().Cid)
                {
                    isCanSend.SetActive(false);
                    HasSend.SetActive(false);
                }
            }
        }        
    }

    /// <summary>
    /// Callback for GetOtherPlayerInfo; it ignores the id passed in and redraws using the stored
    /// Cid.
    /// </summary>
    public void Handler(uint _cid)
    {
        UpdateInfo();
    }

    public void OnClickGiveBtn()
    {
        // Sending is blocked once SendEnergyToday reaches 50.
        if (Gameplay.GameContext.GetInstance().SendEnergyToday >= 50)
        {
            Gameplay.BehaviourLocator<Gameplay.NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.thisFriendHave50Energy));
        }
        else
        {
            Gameplay.ChatRequester.RequestSentEnergy((uint)Cid);
            // Resets startTime to server now and switches to the sent state without waiting for a
            // reply; Update counts down only if isReceive is already true.
            startTime = (uint)DateTimeUtil.GetServerUnixTimeNow();
            remainTimeLabel.gameObject.SetActive(true);
            isCanSend.SetActive(false);
            HasSend.SetActive(true);

        }
    }
    public void OnClickOtherInfoBtnMsg()
    {
        // A Cid of 0 or less, as on a row never filled, opens no info window.
        if (Cid <= 0)
        {
            return;
        }
        Gameplay.BehaviourLocator<Gameplay.OtherInfo, UISystem.OtherInfoBhvr>.GetInstance().LookupInfoWindows((uint)Cid);
    }
    /// <summary>
    /// Only the own row switches g_EnergyRule to 1 (accept); other rows show a notice instead.
    /// </summary>
    public void ReceiveEnergy()
    {
        if(Cid == Gameplay.GameContext.GetInstance().Cid)
        {
            Gameplay.GameContext.GetInstance().g_EnergyRule = 1;
            refuceEnergy.SetActive(false);
            acceptEnergy.SetActive(true);
        }        
        else
        {
            Gameplay.BehaviourLocator<Gameplay.NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.notification_of_accepting_another_person_sent_mine));
        }
    }
    /// <summary>
    /// Only the own row switches g_EnergyRule to 2 (refuse); other rows do nothing.
    /// </summary>
    public void RefuceEnergy()
    {
        if (Cid == Gameplay.GameContext.GetInstance().Cid)
        {
            Gameplay.GameContext.GetInstance().g_EnergyRule = 2;
            refuceEnergy.SetActive(true);
            acceptEnergy.SetActive(false);
        }
    }
    public void RefreshWeapon()
    {
        var _weapon = Gameplay.GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EQUIP_POS_WEAPON);
        // With no equipped weapon, weaponIcon keeps its old sprite.
        if(_weapon != null)
        {
            UISystem.UITools.FillSprite(weaponIcon, _weapon.ItemBase.bte);
        }
        
    }
    /// <summary>
    /// Shows a success notice only; the row's state is not changed.
    /// </summary>
    public void SendEnergyScuess()
    {
        Gameplay.BehaviourLocator<Gameplay.NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.send_energy_success));
    }
	#endregion
}
