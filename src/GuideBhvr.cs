using UnityEngine;

/// <summary>
/// 引导界面
/// </summary>
public class GuideBhvr : UISystem.UIBehavior
{
    public enum GroupKey
    { 
        OnClickGoOn //点击继续
    }

    /// <summary>
    /// 流程面板
    /// </summary>
    public GameObject[] Panels;
}
