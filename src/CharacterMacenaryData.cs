using UnityEngine;

/// <summary>
/// 雇佣兵数据管理器
/// </summary>
public class CharacterMacenaryData
{
    /// <summary>
    /// Holds no state; creating an instance has no effect.
    /// </summary>
    public CharacterMacenaryData()
    {

    }
}
