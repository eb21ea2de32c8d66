namespace Gameplay
{
  using System.Collections.Generic;
  using UnityEngine;

  /// <summary>
  /// 选择道具界面Logic
  /// </summary>
  public sealed class SelectPropsPanel : BhvrViewBase<SelectPropsPanel, UISystem.SelectPropsBhvr>
  {
    /// <summary>
    /// The cur outland field.
    /// </summary>
    public CSVData.OutlandData selectedOutland;

    /// <summary>
    /// 道具的index
    /// </summary>
    public int propsIndex = 0;

    /// <summary>
    /// 道具uid
    /// </summary>
    public uint[] propsSlots = new uint[3];

    /// <summary>
    /// 道具课扫荡的列表
    /// </summary>
    private List<CSVData.PropsData> propsCanSweep;

    /// <summary>
    /// 是否已选择
    /// </summary>
    public bool isSelected = false;

    public override void AddBehaviour(UISystem.UIBehavior bhvr)
    {
      base.AddBehaviour(bhvr);
      GetBhvr().RegisterMessage(UISystem.SelectPropsBhvr.GroupKey.HideBtn, CloseWindow);
      GetBhvr().RegisterMessageOneMessage(UISystem.SelectPropsBhvr.GroupKey.OnPropClick, OnPropClick);
      GetBhvr().RegisterMessage(UISystem.SelectPropsBhvr.GroupKey.BeginBtn, OnBeginBtn);
    }

    /// <summary>
    /// Opens on the props the outland allows, with the props worn in the three prop slots.
    /// </summary>
    public void Open(CSVData.OutlandData outland)
    {
      selectedOutland = outland;
      isSelected = false;
      propsIndex = 0;
      propsCanSweep = CSVData.PropsCsv.Instance.GetPropsDataById(outland.OutlandId, outland.MapType);
      OpenWindow();
      GetBhvr().OutlandName.text = outland.OutlandName;
      for (int i = 0; i < propsSlots.Length; i++)
      {
        EquipItem worn = GameContext.GetInstance().GetEquips().GetItemByPos(EEquipPos.ItemInfo1Id + i);
        propsSlots[i] = worn != null ? worn.Ulid : 0;
        GetBhvr().SlotNames[i].text = worn != null ? worn.BaseData.Name() : string.Empty;
      }
    }

    /// <summary>
    /// Puts an owned prop of the list in the next slot (the slots are filled in turn); a prop the
    /// bag does not hold is refused.
    /// </summary>
    private void OnPropClick(int index)
    {
      if (index < 0 || index >= propsCanSweep.Count)
      {
        return;
      }
      EquipItem item = GameContext.GetInstance().GetEquips().FindItemByTypeId(propsCanSweep[index].ItemTypeId);
      if (item == null)
      {
        return;
      }
      ChatRequester.WearEquip(item.BagPos, EEquipPos.ItemInfo1Id + propsIndex);
      propsSlots[propsIndex] = item.Ulid;
      GetBhvr().SlotNames[propsIndex].text = item.BaseData.Name();
      propsIndex = (propsIndex + 1) % propsSlots.Length;
    }

    /// <summary>
    /// Begins the outland's level through GameFlow, with the playing character as its main cid.
    /// </summary>
    private void OnBeginBtn()
    {
      isSelected = true;
      GameBase.GamePlayInitParam param = new GameBase.GamePlayInitParam();
      param.OutlandId = selectedOutland.OutlandId;
      param.MainCid = GameContext.GetInstance().Cid;
      UISystem.UIManager.HideAllExcept(new System.Type[0]);
      GameFlow.GoToNextBattle(param);
    }
  }
} // namespace Gameplay
