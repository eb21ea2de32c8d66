/*
 * Declares only the quit action and holds no widget references.
 */
using ResManage;
using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// 退出询问面板
    /// </summary>
    public class ConfirmQuitBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Quit
        }
    }
}
