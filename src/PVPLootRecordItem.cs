/*
 * Fills one row of a scrolling list of rob records from a RobRecordInfo and handles that row's
 * message and revenge buttons. SetData formats the time, picks a resource label from the ship type
 * and works out the opponent's name. It then chooses the win or loss text and the attack or
 * defence text, and sets which revenge widget shows. The record is kept in Info for the two click
 * handlers, which do nothing until SetData has stored one. When the opponent's character info is
 * not at hand, GetCharInfo gets UpdateNoNameEnemy as a callback, and that callback asks the record
 * panel to rebuild whichever tab is in front.
 */
using UnityEngine;
using UISystem;
using Gameplay;

public class PVPLootRecordItem : EndlessItem, ObNPMemberBase
{
    public UILabel SuccessText;
    public UILabel FailText;
    public UILabel DecText;
    public UILabel TimeText;
    public GameObject MessageObj;
    public UILabel MessageText;
    public GameObject RevengeObj;
    public GameObject RevengeBtnObj;
    public GameObject RevengeLabelObj;
    public GameObject BeRevengeLabelObj;
    /// <summary>
    /// Last record shown. It is null until SetData receives a RobRecordInfo, and both click
    /// handlers check it before using it.
    /// </summary>
    public RobRecordInfo Info;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // Any provider that is not a RobRecordInfo leaves the row unchanged, including Info and
        // whether the row is active.
        RobRecordInfo RobInfo = dataOffer as RobRecordInfo;
        if (RobInfo != null)
        {
            Info = RobInfo;
            // mTime is read as a Unix timestamp and shown in local time, using a format string
            // taken from the localized text table.
            TimeText.text = DateTimeUtil.UnixTime2LocalTime(RobInfo.mTime).ToString(StaticText.LoadString(StaticText.TextType.MM_DD_HH_MM));
            var mShipData = CSVData.AirShipTemplateCsv.Instance.GetShipDataByType(RobInfo.mType);
            string ChangeCoinCount = string.Empty;
            // The resource name repeats every four ship types. For example, type 6 gives 6 % 4 =
            // 2, which is the rare-earth label.
            switch ((int)RobInfo.mType % 4)
            {
                case 0:
                    ChangeCoinCount = StaticText.LoadString(StaticText.TextType.OILPOT);
                    break;
                case 1:
                    ChangeCoinCount = StaticText.LoadString(StaticText.TextType.FOOD);
                    break;
                case 2:
                    ChangeCoinCount = StaticText.LoadString(StaticText.TextType.RAREEARTH);
                    break;
                case 3:
                    ChangeCoinCount = StaticText.LoadString(StaticText.TextType.AIRSHIPPORT);
                    break;
            }
            string AttackName;
            // A name index with no character id means the name comes from the role-name table
            // instead of a character lookup.
            if (RobInfo.NameIndex != 0 && RobInfo.mCid == 0)
            {
                AttackName = CSVData.RoleNameCsv.Instance.GetNameById(RobInfo.NameIndex) ;
            }
            else
            {
                // The lookup is made twice with the same callback. When it returns null, the name
                // stays null for this pass, and the callback later rebuilds the record panel.
                if (GameContext.GetInstance().GetCharInfo(RobInfo.mCid, UpdateNoNameEnemy) == null)
                {
                    AttackName = null;
                }else
                {
                    AttackName = GameContext.GetInstance().GetCharInfo(RobInfo.mCid, UpdateNoNameEnemy).mCName;
                }

            }
            var enemyName = AttackName;
            // With no ship template for mType, the result labels, DecText and the revenge widgets
            // keep whatever they showed before.
            if (mShipData != null)
            {
                if (RobInfo.IsWin)
                {
                    SuccessText.gameObject.SetActive(true);
                    FailText.gameObject.SetActive(false);
                    // Attack records show the loot amount and resource name when won. Only defence
                    // records set the three revenge widgets; attack records leave them in their
                    // earlier state.
                    if (RobInfo.IsAttack)
                    {
                        RevengeObj.SetActive(true);
                        DecText.text = string.Format(StaticText.LoadString(StaticText.TextType.ATTACKTIP),
                                                        enemyName,
                                                        mShipData.AirShipName,
                                                        RobInfo.mCoin,
                                                        ChangeCoinCount); ;
                    }
                    else
                    {
                        RevengeObj.SetActive(true);
                        DecText.text = string.Format(StaticText.LoadString(StaticText.TextType.BEATTACKTIP),
                                                        enemyName,
                                                        mShipData.AirShipName);
                        // An mRevenge of 0 shows the revenge button and 1 shows RevengeLabelObj.
                        // Any other value shows BeRevengeLabelObj, so exactly one of the three is
                        // active.
                        if (RobInfo.mRevenge == 0)
                        {
                            RevengeBtnObj.SetActive(true);
                            RevengeLabelObj.SetActive(false);
                            BeRevengeLabelObj.SetActive(false);
                        }
                        else if ((int)RobInfo.mRevenge == 1)
                        {
                            RevengeBtnObj.SetActive(false);
                            RevengeLabelObj.SetActive(true);
                            BeRevengeLabelObj.SetActive(false);

                        }
                        else
                        {
                            RevengeBtnObj.SetActive(false);
                            RevengeLabelObj.SetActive(false);
                            BeRevengeLabelObj.SetActive(true);
                        }
                    }

                }
                else
                {
                    // On a loss, the amount and resource appear only in the defence text; the
                    // attack text names just the enemy and the ship.
                    SuccessText.gameObject.SetActive(false);
                    FailText.gameObject.SetActive(true);
                    if (RobInfo.IsAttack)
                    {
                        RevengeObj.SetActive(true);
                        DecText.text = string.Format(StaticText.LoadString(StaticText.TextType.DEATTACKTIP),
                                                        enemyName,
                                                        mShipData.AirShipName) ;
                    }
                    else
                    {
                        RevengeObj.SetActive(true);
                        DecText.text = string.Format(StaticText.LoadString(StaticText.TextType.DEBEATTACKTIP),
                                                        enemyName,
                                                        mShipData.AirShipName,
                                                        RobInfo.mCoin,
                                                        ChangeCoinCount);
                        if (RobInfo.mRevenge == 0)
                        {
                            RevengeBtnObj.SetActive(true);
                            RevengeLabelObj.SetActive(false);
                            BeRevengeLabelObj.SetActive(false);
                        }
                        else if ((int)RobInfo.mRevenge == 1)
                        {
                            RevengeBtnObj.SetActive(false);
                            RevengeLabelObj.SetActive(true);
                            BeRevengeLabelObj.SetActive(false);

                        }
                        else
                        {
                            RevengeBtnObj.SetActive(false);
                            RevengeLabelObj.SetActive(false);
                            BeRevengeLabelObj.SetActive(true);
                        }

                    }
                }
            }
            // Whether the message row shows depends on mMsgLen, while the text itself comes from
            // mMsgChar.
            if (RobInfo.mMsgLen > 0)
            {
                MessageObj.SetActive(true);
                MessageText.text = Info.mMsgChar;
            }
            else
            {
                MessageObj.SetActive(false);
                MessageText.text = string.Empty;
            }
            // The row is activated only on this path, after valid data has been applied.
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The cid argument is not read. The method rebuilds the attack list when tab 0 is in front and
    /// the defence list when tab 1 is in front; any other tab, or a panel in the background, does
    /// nothing.
    /// </summary>
    public void UpdateNoNameEnemy(uint cid)
    {

        if (BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().IsForeground())
        {
            if (BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().recordTab == 0)
            {
                BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().mRobAttackRecordInfoEX();
                return;
            }
        }
        if (BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().IsForeground())
        {
            if ((int)BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().recordTab == 1)
            {
                BehaviourLocator<RobRecordPanel, RobRecordBhvr>.GetInstance().mRobDefenseRecordInfoEX();
            }
        }
    }
    public void OnClickMessageBtn()
    {
        if (Info != null)
        {
            if (Info.mMsgLen > 0)
            {
                // Passes the full message text to the attack-message panel, but only when the
                // record has a message.
                BehaviourLocator<AirShipAttackMessagePanel, AirShipAttackMessageBhvr>.GetInstance().mInitMessageString(Info.mMsgChar);
            }
        }
    }
    public void OnCLickRevengeBtn()
    {
        if (Info != null)
        {
            // Sends a revenge request for this record's index and passes the attack panel's
            // handler as the callback.
            GameContext.GetInstance().RobRevenge(Info.mIndex, BehaviourLocator<RobAttackPanel, RobAttackBhvr>.GetInstance().mRobFindRevangeSucceedEX);
        }
    }
}
