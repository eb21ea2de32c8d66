/*
 * Shows one mercenary, held as an EquipData, in the selection list and sends the change request
 * for it. SetData reads the slot currently being filled from the ChooseMercenary window through
 * the OnItemClick key, marks whether this mercenary is already deployed, and calls UpDataUI.
 * SendChangeMsg then does nothing, swaps with the occupant of the target slot, or places the
 * mercenary in the slot, sending each change through NetSend_EquipRefreshCS.
 */
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using UnityEngine;
using GameLogic;
using GameCore;
using UISystem;
using Protocol;
/// <summary>
/// 选择佣兵界面Item
/// </summary>
public partial class ChooseMercenaryItem : EndlessItem {

    /// <summary>
    /// Read once in SetData; SendChangeMsg uses this stored value, not a new query.
    /// </summary>
    EEquipPos mChoosePos;
    BaseData.EquipData CurEquip;

    #region Attr
    //换装标识
    public GameObject InPosition;
    public GameObject ChosenFrameIcon;


    //卸载标识
    public GameObject OffPosition;

    //点击更换的图片
    public GameObject ClickToChoose;

    //点击切换的图片
    public GameObject ClickToExChange;

    //上阵按钮
    public UIToggle CheckBox;

    //上阵物体
    public GameObject EquipedBox;

    //装备Icon
    public UISprite MercenaryIcon;

    //装备名字
    public UILabel MercenaryName;

    //装备信息
    public UILabel MercenarySpecialDesc;

    //装备类型
    public GameObject StarObj;

    //装备类型
    public GameObject MoonObj;

    public GameObject[] Stars;

    public GameObject[] Moons;
    #endregion

    /// <summary>
    /// Endless数据提供工具
    /// </summary>
    /// <param name="dataOffer">Endless数据</param>
    public override void SetData(IEndlessDataProvider dataOffer)
    {
        // Any provider is passed on as an EquipData cast; the overload reads CurEquip.EquipID.
        BaseData.EquipData equip = dataOffer as BaseData.EquipData;
        SetData(equip);
    }

    public void SetData(BaseData.EquipData equip)
    {
        CurEquip = equip;

        //设置
        mChoosePos = UIManager.Instance.EventTrigger(UIID.UI_ID_ChooseMercenary, ChooseMercenaryBhvr.GroupKey.OnItemClick);

        // ClickToChoose and EquipedBox take opposite values from the same deployed check.
        ClickToChoose.SetActive(Global._TableMercenaryInfo.GetPosDataByMercenary(CurEquip.EquipID) == false);

        EquipedBox.SetActive(Global._TableMercenaryInfo.GetPosDataByMercenary(CurEquip.EquipID));
        UpDataUI();
    }

    /// <summary>
    /// 根据传过来的bool值设置toggle是否可以被选中，目视且用于换佣兵的时候
    /// </summary>
    /// <param name="isCheck">Is check.</param>
    public void SetToggleValue(bool isCheck)
    {
    }

    /// <summary>
    /// 发送切换装备消息
    /// </summary>
    public void SendChangeMsg()
    {


        // The target slot is already this mercenary's position, so no message is sent.
        if ((uint)mChoosePos == CurEquip.EquipPos)
        {
                return;
        }
        //如果上阵的佣兵里含有此佣兵且要切换的位置不是此佣兵的位置，则交换两个位置
        else if (Global._TableMercenaryInfo.GetPosDataByMercenary(CurEquip.EquipID) && (uint)mChoosePos != CurEquip.EquipPos)
        {
                // Swap: target slot values 1, 2 and 3 take the mercenary in EEquipPos_2, _3 and _4
                // and send it to this one's current position; with this one at position 3 and
                // target 1, the one in EEquipPos_2 goes to 3 and then this one goes to 1.
                BaseData.EquipData PosTwo = Global._TableMercenaryInfo.GetPosDataByPosition(EEquipPos.EEquipPos_2);
                BaseData.EquipData PosThree = Global._TableMercenaryInfo.GetPosDataByPosition(EEquipPos.EEquipPos_3);
                BaseData.EquipData PosFour = Global._TableMercenaryInfo.GetPosDataByPosition(EEquipPos.EEquipPos_4);
                if ((int)mChoosePos == 1 && PosTwo != null)
                {
                NetSend_EquipRefreshCS.Send(PosTwo.EquipID, (EEquipPos)CurEquip.EquipPos);
                }
                if ((int)mChoosePos == 2 && PosThree != null)
                {
                NetSend_EquipRefreshCS.Send(PosThree.EquipID, (EEquipPos)CurEquip.EquipPos);
            }
                if ((int)mChoosePos == 3 && PosFour != null)
                {
                    NetSend_EquipRefreshCS.Send(PosFour.EquipID, (EEquipPos)CurEquip.EquipPos);
                }
                // Sent in every swap case, even when the target slot had no occupant or the target
                // value is not 1 to 3.
                NetSend_EquipRefreshCS.Send(CurEquip.EquipID, mChoosePos);

            }
        else
        {
            //如果当前上阵位置为空，则装上
            BaseData.EquipData CurNull = Global._TableMercenaryInfo.GetPosDataByPosition(mChoosePos);
            // The occupant of the target slot gets its local position cleared to 0, with no
            // separate message for it.
            if (CurNull != null)
            {
                CurNull.EquipPos = 0;
            }
            NetSend_EquipRefreshCS.Send(CurEquip.EquipID, mChoosePos);
        }

    }

}
