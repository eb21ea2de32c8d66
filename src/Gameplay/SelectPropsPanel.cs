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
  }
} // namespace Gameplay
