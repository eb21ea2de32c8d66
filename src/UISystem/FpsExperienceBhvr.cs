/*
 * Event key holder for the experience stage window; EOnLevelClicked, value 0, is its only key.
 */
using UnityEngine;
using CSCommon.EventSystem;
using Utility;
using UISystem;

namespace UISystem
{
    /// <summary>
    /// 体验副本界面
    /// </summary>
    public class FpsExperienceBhvr : UIBehavior
    {
        public enum GroupKey : int
        { 
            EOnLevelClicked
        }

    }
}
