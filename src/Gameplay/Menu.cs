using UnityEngine;
using UISystem;
    namespace Gameplay
    {
        /// <summary>
        /// 主界面场景帧处理
        /// 设置主界面各种按钮调用处理及界面元素显示控制
        /// </summary>
        public sealed class Menu : BehaviourLocator<Menu, UISystem.MenuBhvr>
        {
        }
    }
