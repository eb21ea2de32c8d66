/*
 * Shows one help-or-energy mail row in an endless list and handles its two buttons. SetData stores
 * the provider object in Info and fills the labels. The button handlers later read Info.MailId, so
 * SetData must run first for them to act on the right mail. Before a coin claim is sent, it is
 * checked against the player's help count and coin cap for their level.
 */
using UnityEngine;

public class MessageItem : EndlessItem, ObNPMemberBase
{
    #region componment
    public UILabel FriendName;
    public UILabel mTime;
    public UILabel CoinText;

    #endregion

    #region data

    /// <summary>
    /// Starts as an empty object, so the button handlers see a non-null Info before any SetData
    /// call.
    /// </summary>
    public BaseData.MessageHelpOrEnergy Info = new BaseData.MessageHelpOrEnergy();


    #endregion
    #region method
    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // A provider of another type casts to null, the whole update is skipped and the row keeps
        // its old content.
        BaseData.MessageHelpOrEnergy item = dataOffer as BaseData.MessageHelpOrEnergy;
        if (item != null)
        {
            Info = item;
            // Friend-type mails show only the help-others text; the coin label is filled only for
            // the other mail types.
            if (item.MessageType == (int)EMailType.E_MailType_Friend)
            {
                FriendName.text = string.Format(StaticText.LoadString(StaticText.TextType.mail_help_others), Gameplay.GameContext.GetInstance().getNameByCid(item.Cid));
            }
            else
            {
                // A help type matching neither sub type leaves FriendName with its previous text.
                if (item.HelpType == (int)EMAIL_SUB_TYPE.EMAIL_SUB_TYPE_FRIEND_ASK_FOR)
                {
                    FriendName.text = string.Format(StaticText.LoadString(StaticText.TextType.mail_ask_for_help), Gameplay.GameContext.GetInstance().getNameByCid(item.Cid));
                }
                else if (item.HelpType == (int)EMAIL_SUB_TYPE.EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY)
                {
                    FriendName.text = string.Format(StaticText.LoadString(StaticText.TextType.mail_send_energy), Gameplay.GameContext.GetInstance().getNameByCid(item.Cid));
                }
                CoinText.text = item.mCoin.ToString();
            }
            // mTime is a Unix time, converted to local time and formatted with a pattern taken
            // from the string table.
            mTime.text = DateTimeUtil.UnixTime2LocalTime(item.mTime).ToString(Gameplay.StringTable.ays(17962));
            gameObject.SetActive(true);
        }
    }
    public void OnClickGetBtn()
    {
        CSVData.CharLevelUpData charLevelUpData = CSVData.CharLevelUp.Instance.GetLevelData(Gameplay.GameContext.GetInstance().GetLevel());
        // Refuse when the player has already reached the help count allowed at their current
        // level.
        if (Gameplay.GameContext.GetInstance().AirShipHelpCount >= charLevelUpData.MaxHelp)
        {
            Gameplay.BehaviourLocator<Gameplay.NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.get_helpCoin_limt));
        }
        else
        {
            // Refuse when the mail's coins would push the player above the level's coin cap: 900
            // coins plus 200 against a cap of 1000 gives 1100, which is refused, while reaching
            // exactly 1000 is allowed.
            if ((Gameplay.GameContext.GetInstance().GetCoinCount() + Info.mCoin) > charLevelUpData.CoinMax)
            {
                Gameplay.BehaviourLocator<Gameplay.NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.coinIsOverMax));
            }
            else
            {
                Gameplay.ChatRequester.AcceptHelpCoins(Info.MailId);
            }
        }
    }

    /// <summary>
    /// Sends the take-back request for the stored mail id without any local checks.
    /// </summary>
    public void OnClickGetHelpBackCoinBtn()
    {
        Gameplay.ChatRequester.TakeBackHelpCoins(Info.MailId);
    }
    #endregion

}
