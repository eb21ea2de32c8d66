/*
 * Shows one character image in the selection list from a BaseData.CharacterImageData. SetData
 * fills the name and frame icon, hides the buy, background and permanent markers, and switches the
 * equip buttons by IsEquiped. When a Box frame is assigned, it asks the ChooseImage window for its
 * current image through the ChangeImage key and highlights this item when the ids match. ShowImage
 * sends the image id to the ImageShow window, and GetEquipItem returns the stored data.
 */
using Framework.ObjectPool;
using CSCommon;
using CSCommon.EventSystem;
using GameLogic;
using CSCommon.CSDefine;
using CSCommon.Data.Config.RoleModelConfig;
using GameResource;
using UISystem;
using Messenger;
using GameCore;
using UnityEngine;

/// <summary>
/// 头像展示Item
/// </summary>
public class ChooseImageItem : EndlessItem
{
    /// <summary>
    /// 装备图标
    /// </summary>
    public UISprite ItemIcon;

    /// <summary>
    /// 装备名称
    /// </summary>
    public UILabel ItemName;

    /// <summary>
    /// 上阵按钮
    /// </summary>
    public GameObject BuyObj;

    /// <summary>
    /// 价格
    /// </summary>
    public UILabel ItemMoery;

    /// <summary>
    /// 卸下按钮
    /// </summary>
    public GameObject EquipBtnObj;

    /// <summary>
    /// 上阵物体
    /// </summary>
    public GameObject EquipedBtnObj;

    public GameObject ButtonBackGround;

    /// <summary>
    /// 永久头像
    /// </summary>
    public GameObject Forever;

    /// <summary>
    /// 框
    /// </summary>
    public GameObject Box;

    /// <summary>
    /// 绿框
    /// </summary>
    public GameObject GreenBox;

    /// <summary>
    /// 黄框
    /// </summary>
    public GameObject OrangeBox;

    /// <summary>
    /// 装备数据
    /// </summary>
    private IEndlessDataProvider _EndlessData;

    public override void SetData(IEndlessDataProvider inData)
    {
        // Stored before the cast, so a provider of another type still replaces it while the shown
        // UI keeps its previous contents.
        _EndlessData = inData;

        BaseData.CharacterImageData data = _EndlessData as BaseData.CharacterImageData;

        if (data == null)
        {
            return;
        }

        bool IsHaveImage = data.IsEquiped();

        UITools.FillLabel(ItemName, data.CSV_Data.Name.ToLocalizationString());
        UITools.FillSprite(ItemIcon, data.CSV_Data.FrameImage);

        UITools.SetActive(BuyObj, false);

        UITools.SetActive(ButtonBackGround, false);
        UITools.SetActive(Forever, false);

        UITools.FillLabel(ItemMoery, string.Empty);
        UITools.SetActive(EquipBtnObj, IsHaveImage == false);
        UITools.SetActive(EquipedBtnObj, IsHaveImage);

        // The highlight frames and the OnEquipClick message are handled only for items that have a
        // Box.
        if (Box != null)
        {
            if (IsHaveImage)
            {
                // Equipped items send OnEquipClick to their own GameObject; the option passed lets
                // the call proceed when no component handles it.
                UITools.SendMessage(gameObject, "OnEquipClick", SendMessageOptions.DontRequireReceiver);
            }

            // Selected and not equipped shows the green frame; selected and equipped shows the
            // orange one.
            if (data.ImageID == UIManager.Instance.EventTrigger(UIID.UI_ID_ChooseImage, ChooseImageBhvr.GroupKey.ChangeImage, null).ImageID)
            {
                Box.SetActive(true);
                GreenBox.SetActive(IsHaveImage == false);
                OrangeBox.SetActive(IsHaveImage);
            }
            else
            {
                Box.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 展示大头像
    /// </summary>
    public void ShowImage()
    {
        BaseData.CharacterImageData data = _EndlessData as BaseData.CharacterImageData;

        if (data == null)
        {
            return;
        }

        UIManager.Instance.EventTrigger(UIID.UI_ID_ImageShow, ImageShowBhvr.GroupKey.ImageInfoShow, data.ImageID);

    }

    public BaseData.CharacterImageData GetEquipItem()
    {
        return _EndlessData as BaseData.CharacterImageData;
    }
}
