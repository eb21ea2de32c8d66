using System;
using System.Collections.Generic;
using ResKit;
using UISystem;
using UnityEngine;
using Object = System.Object;
using ResManage;

namespace Gameplay
{
    /// <summary>
    /// Each closed &lt;T, T1&gt; pair has its own static _win, so each window type is cached
    /// separately. A lookup that finds nothing is tried again on the next call.
    /// </summary>
    public class BehaviourLocator<T, T1> : BgmController where T : BgmController where T1 : UIBehavior
    {
        private static T _win;

        public static T GetTaskProgressBar()
        {
            if (_win == null) _win = UIManager.FindWindow<T>();
            return _win;
        }

        public new T1 GetWin()
        {
            // The as-cast gives null when win is not a T1.
            return win as T1;
        }

        public static void NewT1() { UIManager.StaticAddWindow<T, T1>(); }
    }

    public class BgmController : ObClassBase
    {
        protected static bool OpenUIWin = false;
        private static bool _checkUseGC = false;
        private static int _gcCounter = 0;
        protected UIBehavior win;
        protected bool WinInit;
        protected bool WinShow;
        private int _state;

        protected float AutoHideTime = 0.3f;
        private AtlasManager.AtlasType type = AtlasManager.AtlasType.Common;

        private static AudioSource _openWinAuSour;
        private static AudioSource _pickUpAuSour;

        /// <summary>
        /// The atlas is unloaded only after the next fixed-update step, not in the frame that asked
        /// for it.
        /// </summary>
        IEnumerator<WaitForFixedUpdate> WaiteOpenWindowInstruction(AtlasManager.AtlasType type)
        {
            yield return new WaitForFixedUpdate();

            AtlasManager.Instance.UnloadAtlasByType(type);
        }
    }
}
