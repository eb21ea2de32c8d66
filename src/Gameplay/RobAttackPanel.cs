namespace Gameplay
{
  using System;
  using UnityEngine;

    /// <summary>
    /// 玩家夺符行为类
    /// </summary>
    public sealed class RobAttackPanel : BhvrViewBase<RobAttackPanel, UISystem.RobAttackBhvr>
    {
    /// <summary>
    /// 攻击消耗
    /// </summary>
    public int attackCost = 129;

    /// <summary>
    /// 左边的开始时间的秒
    /// </summary>
    private DateTime sameAttackDateBegin = DateTime.UtcNow;

    /// <summary>
    /// 左边的时间
    /// </summary>
    private float leftSeconds2 = 0;

    /// <summary>
    /// 右边的倒计跳时间
    /// </summary>
    private int showSeconds = 0;

    /// <summary>
    /// The search for the airship to take revenge on found it: the attack window opens on it.
    /// </summary>
    public void mRobFindRevangeSucceedEX()
    {
        OpenWindow();
    }
    }
} // namespace Gameplay
