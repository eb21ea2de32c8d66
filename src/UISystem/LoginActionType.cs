/*
 * Two login actions: DevTestAction is zero, CommonSDKAction is one.
 */
using UnityEngine;

namespace UISystem
{
    // 登录模块的UISystem
    public enum LoginActionType
    { 
        DevTestAction,
        CommonSDKAction,
    }
}
