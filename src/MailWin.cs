/*
 * Shows one mail entry in a grid, with its reward slots. MailWinItem.SetData writes the title,
 * content and receive time, then shows one of three states: a claimable panel with filled reward
 * slots, a claimed marker, or neither when the mail has no rewards. Each filled slot is a
 * MailRewardItem holding an EquipItem built from the reward id, and its button message is wired
 * back to OnClickTipBtn with that id. Claiming and deleting only send requests through
 * ChatRequester, using the mail kept from the last SetData.
 */
using UnityEngine;
using Gameplay;
using CSVData;

public class MailRewardItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite PinZhiIcon;
    public UILabel NumberLabel;
    private EquipItem curEquip;
    public Transform Pos;

    public void SetEquipItem(uint uniqueId, int count)
    {
        // When no item can be built from the id, the icon and count keep whatever they showed
        // before.
        curEquip = EquipItem.CreateEquip(uniqueId);
        if (curEquip == null) return;
        UISystem.UITools.FillSprite(Icon, curEquip.ItemBase.icon);
        NumberLabel.text = count.ToString();
    }

    public void OnItemInfoClick()
    {
        if (curEquip != null)
        {
            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(curEquip);
        }
    }

    public void ShowTip()
    {
        BehaviourLocator<TipView, TipBhvr>.GetInstance().ShowTip(curEquip, Pos);
    }
}

public class MailWinItem : UIGridChildItem
{
    /// <summary>
    /// 可领取
    /// </summary>
    public GameObject JiangliObj;
    /// <summary>
    /// 全部领取
    /// </summary>
    public GameObject GetJiangliObj;
    /// <summary>
    /// 已领取
    /// </summary>
    public GameObject YilingQuObj;

    public GameObject DelBtn;

    public UILabel ContentLabel;
    public UILabel TitleLabel;
    public UILabel ReceiveTimeLabel;
    public UIButtonMessage[] RewardsTipMsg;
    public MailRewardItem[] Rewards;
    CharacterMailData.MailData mMailData = null;

    public void SetData(CharacterMailData.MailData mailData)
    {
        // A null mail leaves the row showing its previous data and keeps the previous mail for the
        // buttons.
        if (mailData == null ) return;
        mMailData = mailData;
        TitleLabel.text = mailData.Title;
        ContentLabel.text = mailData.Content;
        ReceiveTimeLabel.text = mailData.BeginTimeUtc.ToString("yyyy年MM月dd日 HH:mm");
        DelBtn.SetActive(true);
        if (mailData.Rewards == null || mailData.Rewards.Count == 0)
        {
            JiangliObj.SetActive(false);
            YilingQuObj.SetActive(false);
        }
        else
        {
            if (mailData.RewardState != CharacterMailData.MailData.Gotted)
            {
                JiangliObj.SetActive(true);
                YilingQuObj.SetActive(false);
                // When there are more rewards than slots, each reward id is logged with an error
                // and no slot is touched.
                if (mailData.Rewards.Count > Rewards.Length)
                {
                    foreach (uint Key in mailData.Rewards.Keys)
                    {
                        Debug.LogError("Reward Item Id:" + Key);
                    }
                    Debug.LogError("邮件奖励的个数大于奖励UI的显示个数，请配置表时，一个奖励对应一个。");
                }
                else
                {
                    int i = 0;
                    // Slots follow the dictionary's enumeration order: the i-th key fills slot i.
                    // For example, two rewards fill slots 0 and 1, and the loop below hides the
                    // rest.
                    foreach (uint Key in mailData.Rewards.Keys)
                    {
                        Rewards[i].gameObject.SetActive(true);
                        Rewards[i].SetEquipItem(Key, mailData.Rewards[Key].Count);
                        if (RewardsTipMsg[i] != null)
                        {
                            // Routes this slot's click to OnClickTipBtn on this row, passing the
                            // reward id cast to int.
                            RewardsTipMsg[i].target = this.gameObject;
                            RewardsTipMsg[i].functionName = null;
                            RewardsTipMsg[i].customParamFunctionName = "OnClickTipBtn";
                            RewardsTipMsg[i].customParam = (int)Key;
                        }
                        ++i;
                    }
                    for (; i < Rewards.Length; ++i)
                    {
                        Rewards[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                JiangliObj.SetActive(false);
                YilingQuObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void OnGetReward()
    {
        if (mMailData == null) return;
        // Only sends the claim request for the stored mail id; nothing on the row changes here.
        ChatRequester.ReceiveMail(mMailData.MailId);
    }

    public void OnDelete()
    {
        if (mMailData == null) return;
        // Public mails are ignored with no message. Other mails go through a confirmation box
        // whose confirm callback is ConfirmDel.
        if (mMailData.IsPublicMail())
        {
            //不能删除公共邮件
        }
        else
        {
            MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.DeleteMailConfirm), new MessageBox.MessageBoxCallBack(ConfirmDel), null, null, null, string.Empty, string.Empty));
        }
    }

    void ConfirmDel(object param)
    {
        // Uses the mail held when the box is confirmed, which differs from the one shown when it
        // opened if SetData ran in between.
        ChatRequester.DeleteMail(mMailData.MailId);
    }

    public void OnClickTipBtn(int param)
    {
        // The parameter is the reward id set in SetData. An unknown id, or a row with no mail,
        // opens nothing.
        ItemBaseData itemBase = CSVData.ItemBaseCsv.Instance.GetItemData((uint)param);
        if (itemBase == null)
        {
            return;
        }
        if (mMailData != null)
        {
            EquipItem equip = EquipItem.CreateEquip(itemBase.UniqueId);
            equip.ItemBase = itemBase;
            // The reward's level is applied only when the id is among this mail's rewards.
            // Otherwise the item keeps the level CreateEquip gave it.
            if (mMailData.Rewards.ContainsKey((uint)param))
            {
                equip.ItemLevel = SecureUInt.FromValue(mMailData.Rewards[(uint)param].ItemCurLevelIndex);
            }

            BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(equip);
        }
    }
}
