/*
 * Shows one activity quest as a row in an endless list: description, progress text, reward slots,
 * an overflow marker and a claim marker. SetData keeps the quest only when the provider is an
 * ActivityQuest, hides the claim marker, and defers RefreshUI to the end of the frame with a
 * coroutine. RefreshUI fills the labels and passes the quest's reward data to RefreshRewardShow,
 * which also stores it in CurWeapon for ClickShowAllReward. OnGetReward checks any energy-stone
 * reward against the player's energy cap before it asks the server for the reward, and JumpToCIAn
 * sends that same request from the message box callback.
 */
using System.Collections;
using System.Collections.Generic;
using Framework.ObjectPool;
using UnityEngine;
using System;
using CSCommon.CSDefine;
using GameCore;
using GameLogic;
using UISystem;
using CSVData;

/// <summary>
/// 活动任务
/// </summary>
public class ActivityItem : EndlessItem, ObNPMemberBase
{
    public UILabel TaskDescLabel;

    public UILabel ProgressNumberLabel;

    [NonSerialized]
    private CharacterQuestData.Quest Data = null;

    [NonSerialized]
    private QuestRewardCsv.RewardData CurWeapon;
    /// <summary>
    /// RewardNumberLabel, RewardTypeIcon, BG and TipTrigger are indexed with the same slot index as
    /// RewardObj, so each needs at least as many entries as RewardObj.
    /// </summary>
    public UILabel[] RewardNumberLabel;
    public UISprite[] RewardTypeIcon;
    public UISprite[] BG;
    public ItemTipTrigger[] TipTrigger;
    public GameObject[] RewardObj;

    public GameObject GetRewardObj;

    /// <summary>
    /// Shown when the quest has more rewards than there are slots.
    /// </summary>
    public GameObject OtherRewardObj;

    public override void SetData(IEndlessDataProvider dataOffer)
    {
        if (dataOffer is CharacterQuestData.ActivityQuest)
        {
            this.Data = dataOffer as CharacterQuestData.ActivityQuest;
        }
        NGUITools.SetActive(GetRewardObj, false);
        Coroutine co = CoroutineUtil.StartCoroutine(ActiveBackItem());
    }
    /// <summary>
    /// 激活回溯Item,解决了通用Item在创建时，子节点无法获得最终位置。
    /// </summary>
    public IEnumerator ActiveBackItem()
    {
        // RefreshRUI then runs with whatever Data holds at that moment, so two SetData calls in
        // one frame give two refreshes of the latest quest.
        yield return new WaitForEndOfFrame();
        RefreshUI();
    }

    public void RefreshUI()
    {
        TaskDescLabel.text = Data.QuestDesc;
        // Without counter data the method stops after the description, and progress, reward slots
        // and claim marker keep what they showed before.
        if (Data.CounterData == null)
        {
            return;
        }
        ProgressNumberLabel.text = Data.CounterData.CountToMaxPercentString();

        //刷新奖励UI
        QuestRewardCsv.RewardData rewardData = Data.GetRewardData();
        // A missing reward is only logged with the quest and reward ids; RefreshRewardShow still
        // runs and logs again.
        if (rewardData == null)
        {
            Debug.LogError(" 【活动任务】【无奖励】 ^^^ " + Data.QuestData.QuestId + " ^^^ 【无奖励ID】 " + Data.QuestData.RewardId);
        }
        
        RefreshRewardShow(rewardData);

        // Only TASK_STATE_COMPLETED shows the claim marker; states below TASK_FAIL or above
        // COMPLETED hide it, and any other state leaves it as it is.
        if (Data.State < TASK_STATE.TASK_FAIL)
        {
            NGUITools.SetActive(GetRewardObj, false);
        }

        if (Data.State == TASK_STATE.TASK_STATE_COMPLETED)
        {
            NGUITools.SetActive(GetRewardObj, true);
        }
        if (Data.State > TASK_STATE.TASK_STATE_COMPLETED)
        {
            NGUITools.SetActive(GetRewardObj, false);
        }
    }

    void RefreshRewardShow(QuestRewardCsv.RewardData rewardData)
    {
        // Entries are added in step with i, so itemBAase[i] is the item row for the i-th reward.
        List<ItemBaseCsv> itemBAase = new List<ItemBaseCsv>();
        CurWeapon = rewardData;
        if (rewardData != null)
        {
            // Slots with an index below the reward count show a reward and the rest are hidden;
            // with 4 slots and 2 rewards, slots 0 and 1 are filled and 2 and 3 hidden.
            for (int i = 0; i < RewardObj.LongLength; i++)
            {
                if (i < rewardData.RewardTypeIds.Count)
                {
                    RewardObj[i].SetActive(true);


                    itemBAase.Add(ItemBaseCsv.Instance.GetItemData(rewardData.RewardTypeIds[i]));

                    //武器类的道具显示数量是0
                    if (itemBAase[i].bItemType.Value == (uint)eItemType.ITEM_WEAPON)
                    {
                        // Left-camp weapons show their speciality text instead of a count and skip
                        // the general fill below.
                        if (itemBAase[i].bWeaponCamp.Value == (uint)eEquipType.EQUIP_LEFT)
                        {
                            RewardObj[i].SetActive(true);
                            RewardNumberLabel[i].text = itemBAase[i].ShowWeaponSpeciality();
                            UITools.FillSprite(RewardTypeIcon[i], UILogicUtil.GetItemIconString(rewardData.RewardTypeIds[i]));
                            UITools.FillSprite(BG[i], UILogicUtil.GetItemBackIconString_Square(rewardData.RewardUlIds[i]));
                            TipTrigger[i].SetItemULId(rewardData.RewardUlIds[i]);
                            continue;
                        }
                    }

                    // Energy stones show the amount divided by 10000 with integer division plus
                    // the localized suffix; 25000 becomes 2 and the suffix.
                    if (itemBAase[i].bItemType.Value == 0)
                    {
                        if (itemBAase[i].bItemSubType.Value == (uint)eItemSubType.ITEM_ENERGYSTONE)
                        {
                            RewardObj[i].SetActive(true);
                            RewardNumberLabel[i].text = rewardData.RewardNumbers[i] / 10000 + StaticText.Description((int)TextType.TEXT_TYPE_WAN);
                            UITools.FillSprite(RewardTypeIcon[i], UILogicUtil.GetItemIconString(rewardData.RewardTypeIds[i]));
                            UITools.FillSprite(BG[i], UILogicUtil.GetItemBackIconString_Square(rewardData.RewardUlIds[i]));
                            TipTrigger[i].SetItemULId(rewardData.RewardUlIds[i]);
                            continue;
                        }
                    }


                    // Every other reward shows its raw amount.
                    RewardObj[i].SetActive(true);
                    RewardNumberLabel[i].text = rewardData.RewardNumbers[i].ToString();
                    UITools.FillSprite(RewardTypeIcon[i], UILogicUtil.GetItemIconString(rewardData.RewardTypeIds[i]));
                    UITools.FillSprite(BG[i], UILogicUtil.GetItemBackIconString_Square(rewardData.RewardUlIds[i]));
                    TipTrigger[i].SetItemULId(rewardData.RewardUlIds[i]);
                }
                else
                {
                    RewardObj[i].SetActive(false);
                }
            }

            // The overflow check uses RewardUlIds.Count, not RewardTypeIds.Count; 5 ids against 4
            // slots shows the marker.
            if (rewardData.RewardUlIds.Count > RewardObj.LongLength)
            {
                NGUITools.SetActive(OtherRewardObj, true);
            }
            else
            {
                NGUITools.SetActive(OtherRewardObj, false);
            }
        }
        else
        {
            // With no reward data the slots keep their previous contents.
            Debug.LogError(StaticText.Description((int)TextType.TEXT_TYPE_ParseFail));//解析出错
        }
    }

    public void OnGotoWindow()
    {
        // The jump target comes from the task template found by the quest's counter id, and the
        // item mask is cleared only when the jump succeeds.
        TaskTemplate.TaskTemplateData data = TaskTemplate.Instance.GetTemplateDataByCounterId( Data.CounterId);
        bool isJump = JumpWindowUtil.JumpToWindow((EJumpWindow) data.jumpEnum, data.jumpParam);
        if (isJump)
        {
            TaskBhvr.Instance.CancelRelevantItemMask();
        }
    }

    public void OnGetReward()
    {
        // Reward data is fetched again here instead of reusing CurWeapon.
        QuestRewardCsv.RewardData rewardData = Data.GetRewardData();

        if(rewardData != null)
        {
            for (int i = 0; i < rewardData.RewardTypeIds.Count; i++)
            {
                ItemBaseCsv csv = ItemBaseCsv.Instance.GetItemData(rewardData.RewardTypeIds[i]);
                // Only energy-stone entries are checked, and the first one that hits the cap ends
                // the method.
                if (csv != null && csv.bItemType == 0 && csv.bItemSubType == (uint)eItemSubType.ITEM_ENERGYSTONE)
                {
                    // The amount is read from reward entry i.
                    uint coun = rewardData.RewardNumbers[i];

                    CSVData.CharLevelUpData playerData = CSVData.CharLevelUp.Instance.GetLevelData(Global.mSingleton.GetPlayerLevel());
                    int maxEnergy;
                    // With no level row the cap is 0, so any energy of 0 or more refuses the claim
                    // at the next check.
                    if (playerData == null)
                    {
                        maxEnergy = 0;
                    }
                    else
                    {
                        maxEnergy = playerData.MaxEnergy;
                    }


                    // Already at or above the cap: a message is shown and no request is sent.
                    if (Global.mSingleton.GetPlayerEngery() >= maxEnergy)
                    {
                        UISystem.UIManager.Instance.ShowMessageBox(StaticText.LoadString((int)TextType.TEXT_TYPE_ENERGY_CAN_NOT_GAIN));
                        return;
                    }

                    // The claim would pass the cap, for example energy 90, cap 100 and amount 20
                    // gives 110; a message box is shown whose callback JumpToCIAn sends the
                    // request.
                    if (Global.mSingleton.GetPlayerEngery() + coun > maxEnergy)
                    {
                        MessageBox.Show(false, new MessageBox.MessageBoxCallback(JumpToCIAn),StaticText.LoadString((int)TextType.TEXT_TYPE_ENERGY_BEYOUND_MAX), null);
                        return;
                    }
                }
            }

           
        }

        // Reached when there is no reward data, no energy stone, or every check passed.
        TaskDayReset.Instance.LetServerTakeReward(Data.TaskId);
    }

    void JumpToCIAn(object o)
    {
        TaskDayReset.Instance.LetServerTakeReward(Data.TaskId);
    }
    public void ClickShowAllReward()
    {
        // The stored reward data goes to the extra-reward window under its Hide key.
        UIManager.Instance.EventTrigger(UIID.UI_ID_OtherRewardInfo, OtherRewardInfoBhvr.GroupKey.Hide, CurWeapon);
    }


}
