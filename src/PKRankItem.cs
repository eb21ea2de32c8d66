/*
 * Binds one row of a PvP ranking list and handles its energy-gift buttons. SetData takes a
 * PKRankData, sets the rank label and medal icons, then calls SetPlayerDataByCid. That method
 * fills name, head, score, weapon, VIP and tier from GameContext's player cache, or requests the
 * player's info when it is not cached. It also reads the server rank dictionary to set isReceive
 * and startTime, which Update uses to run a one-hour countdown. The button handlers send energy,
 * open the player's info window, or flip GameContext.g_EnergyRule on the local player's row.
 */
using UnityEngine;
using BaseData;
using Gameplay;

public class PKRankItem : EndlessItem {

    private PKRankData rankData;

    public UILabel					rankIndex;

	public UILabel					nickName;
	
	public UISprite					headIcon;
	
	public UILabel					score;
	
	public UISprite					vipIcon;
	
	public UISprite					weaponIcon;
				
	public GameObject				goMakerSelf; //当该Item是自己时候显示
	public GameObject				isCanSend; //能给好友能量按钮
	public GameObject				HasSend; //已赠送
    public GameObject               SendEnergyOnFriend;//好友给的能量
	public GameObject[]				rankIcon; //排名图标
	public GameObject				acceptEnergy; //接受按钮
	public GameObject				refuceEnergy; //拒绝按钮
	public UILabel					remainTimeLabel;  // 剩余时间
	public UILabel					labelTiers;//段位
	public UISprite					spriteTiers;//排名图标
	public UILabel					scoreTiers;//段位分数
	/// <summary>
	/// Set only in SetPlayerDataByCid; while it is true, Update runs the countdown.
	/// </summary>
	private bool					isReceive; //是否可以接受
	/// <summary>
	/// Server-time seconds the countdown counts from; Update shows 3600 minus the seconds elapsed
	/// since this value.
	/// </summary>
	private uint					startTime = 0;
    /// <summary>
    /// dataOffer must be a PKRankData: any other type leaves rankData null, and the friend check
    /// below then throws.
    /// </summary>
    public override void SetData(IEndlessDataProvider dataOffer)
    {
        rankData = dataOffer as PKRankData;
        // Every medal is hidden first so that only the one picked below stays visible.
        for (int i = 0; i < rankIcon.Length; i++)
        {
            rankIcon[i].SetActive(false);
        }
        
        if (GameContext.GetInstance().IsFriend(rankData.mCid))
        {
            isCanSend.SetActive(false);
            HasSend.SetActive(false);
        }
        else
        {
            isCanSend.SetActive(true);
            HasSend.SetActive(false);
        }

        // mRank is zero-based: mRank 0 shows "1" and rankIcon[0]. Arena type 0 gives medals to
        // mRank 0 to 3, so rankIcon needs at least four entries; other types stop at mRank 2.
        if (BehaviourLocator<PKRankKey, PKRankBhvr>.GetInstance().ArenaType == 0)
        {
            SendEnergyOnFriend.SetActive(false);
            UISystem.UITools.FillLabel(rankIndex, rankData.mRank + 1);
            if (rankData.mRank < 4)
            {
                rankIcon[rankData.mRank].SetActive(true);
            }
        }
        else 
        {
            if (rankData.mRank < 3) 
            {
                rankIcon[rankData.mRank].SetActive(true);
            }
            UISystem.UITools.FillLabel(rankIndex, rankData.mRank + 1);
            SendEnergyOnFriend.SetActive(false);
        }
        
        SetPlayerDataByCid(rankData.mCid);
    }

	/// <summary>
	/// Called from SetData. When the player is not cached, it is also passed to GetOtherPlayerInfo
	/// as the handler, so it can run a second time for the same row.
	/// </summary>
	public void SetPlayerDataByCid(uint _cid) {

        PlayerFullInfo playerInfo = GameContext.GetInstance().GetPlayerInfo(_cid);

		if (_cid == GameContext.GetInstance().Cid) {
			isCanSend.SetActive(false);
			HasSend.SetActive(false);
			goMakerSelf.SetActive(true);
            
            // g_EnergyRule is written by ReceiveEnergy and RefuceEnergy; a value of 1 shows both
            // accept and refuse on the local player's row.
            if(GameContext.GetInstance().g_EnergyRule == 1)
            {
                acceptEnergy.SetActive(true);
                refuceEnergy.SetActive(true);
            }
            else
            {
                acceptEnergy.SetActive(false);
                refuceEnergy.SetActive(false);
            }
            
		} else if(goMakerSelf != null)
        {
			goMakerSelf.SetActive(false);
		}

		if (playerInfo != null) {
			nickName.text = playerInfo.mCName;

			if(playerInfo.mHead != null){
				UISystem.UITools.FillSprite(headIcon, playerInfo.mHead.Icon);
			}
            
            // rankData is still null if this runs before SetData, so the score is skipped in that
            // case.
            if (rankData != null)
            {
                UISystem.UITools.FillLabel(score, rankData.mRankValue);
            }

			if (playerInfo.mainWeapon != null) {
				UISystem.UITools.FillSprite(weaponIcon, playerInfo.mainWeapon.itemData.mIcon);
			}
			CSVData.CharVip.VipInfo vipLvlData = CSVData.CharVip.Instance.GetVIPInfoByVipLevel(playerInfo.mVLevel);
			if (vipLvlData != null) {
                if (vipIcon != null)
                {
				    vipIcon.gameObject.SetActive(true);
                }
				UISystem.UITools.FillSprite(vipIcon, vipLvlData.Icon);
			}
			else {
				vipIcon.gameObject.SetActive(false);
			}
			// The tier name and icon both come from the arena table entry matched by mARankGrade,
			// which is looked up twice.
			UISystem.UITools.FillLabel(labelTiers, CSVData.PvpArenaCsv.Instance.GetDataByExp(playerInfo.mARankGrade).rankName);
			UISystem.UITools.FillSprite(spriteTiers, CSVData.PvpArenaCsv.Instance.GetDataByExp(playerInfo.mARankGrade).rankIcon);
		}
		else {
			GameContext.GetInstance().GetOtherPlayerInfo(_cid, new BaseData.OtherInfoCallbakCmd.Handler(SetPlayerDataByCid));
		}
		//是否可以接受赠送
		isReceive = false;
		// Countdown state is cleared before the server lookup, so a player with no entry shows no
		// timer.
		startTime = 0;
		remainTimeLabel.gameObject.SetActive(false);
		if (GameContext.GetInstance().GetSeverDataContainer () != null) {

			// Receive state only comes from the server rank dictionary; for the local player
			// isReceive stays false.
			if( GameContext.GetInstance().GetSeverDataContainer().GetRankDict().ContainsKey(_cid)){
                if (_cid != GameContext.GetInstance().Cid)
                {
				    isReceive = GameContext.GetInstance().GetSeverDataContainer().GetRankDict()[_cid].mIsGiveEnergy;
	                if(GameContext.GetInstance().GetSeverDataContainer().GetRankDict()[_cid].mIsGiveEnergy){
                        refuceEnergy.SetActive(true);
                        acceptEnergy.SetActive(true);
					    // energyRemainTime becomes the countdown base, and Update treats it as a
					    // server Unix time.
					    startTime = GameContext.GetInstance().GetSeverDataContainer().GetRankDict()[_cid].energyRemainTime;
                        if (GameContext.GetInstance().IsFriend(_cid))
                        {
                            isCanSend.SetActive(false);
                            HasSend.SetActive(false);
                        }
                        else
                        {
                            isCanSend.SetActive(true);
                            HasSend.SetActive(false);
                        }
					}else{
						 refuceEnergy.SetActive(false);
                         isCanSend.SetActive(false);
                         HasSend.SetActive(false);
					}
				}
			}
		}
	}
	
	public void ShowTime(uint value) {

		remainTimeLabel.text =  DateTimeUtil.SecondToString(value, DateTimeUtil.TimeLanguage.Ch, DateTimeUtil.TimePrecision.MMSS);
	}

    // Update is called once per frame

    public void Update()
    {

        if (isReceive)
        {

            // Unsigned arithmetic: with startTime 1000 and now 1600, elapsed is 600 and the label
            // shows 3000 seconds (50:00). If now is earlier than startTime, the subtraction wraps
            // to a huge value and the countdown counts as expired.
            if ((uint)DateTimeUtil.GetServerUnixTimeNow() - startTime >= 3600)
            {
                remainTimeLabel.gameObject.SetActive(false);
                // After an hour, other players' rows get the send button back. The label is hidden
                // but isReceive stays true, so this branch runs again on each call.
                if (rankData.mCid != GameContext.GetInstance().Cid)
                {
                    isCanSend.SetActive(true);
                    HasSend.SetActive(false);
                }
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                ShowTime(3600u - ((uint)DateTimeUtil.GetServerUnixTimeNow() - startTime));
            }
           
        }
    }

	public void OnClickGiveBtn() {

		// 赠送体力
		//向朋友赠送体力
		if(GameContext.GetInstance().SendEnergyToday >= 20){
			BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.GiveEnergyLimit));
		}else  {
			ChatRequester.Request_EnergyOnFriend(rankData.mCid);
			// Restarts the countdown base, which Update reads only while isReceive is true.
			startTime = (uint)DateTimeUtil.GetServerUnixTimeNow();
			isCanSend.SetActive(false);
			HasSend.SetActive(true);
		}
	}

	public void OnClickOtherInfoBtnMsg() {

		// A cid of 0 opens no window.
		if (rankData.mCid > 0) {
			BehaviourLocator<OtherInfo, UISystem.OtherInfoBhvr>.GetInstance().LookupInfoWindows(rankData.mCid);
        }
	}

	/// <summary>
	/// 赠送成功
	/// </summary>
	public void SendEnergyScuess() {
		//显示成功
		BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.GiveEnergySuccess));
	
	}

	public void ReceiveEnergy() {

		// Only the local player's row can change the energy rule; other rows just show a notice.
		if (rankData.mCid == GameContext.GetInstance().Cid) {

			GameContext.GetInstance().g_EnergyRule = 1;

			refuceEnergy.SetActive(true);
			acceptEnergy.SetActive(false);
		}else{
            BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.CannotReceiveEnergy));
        }
	}

	/// <summary>
	/// Mirror of ReceiveEnergy that sets the rule to 0; on other players' rows it does nothing.
	/// </summary>
	public void RefuceEnergy() {

		if (rankData.mCid == GameContext.GetInstance().Cid) {
			GameContext.GetInstance().g_EnergyRule = 0;
			refuceEnergy.SetActive(false);
			acceptEnergy.SetActive(true);
		}
	}
}
