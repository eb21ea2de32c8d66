using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the QuickFinishPanel window's prefab.
    /// </summary>
    public class QuickFinishBhvr : UIBehavior
    {
        /// <summary>The buttons, named as their widget fields.</summary>
        public enum GroupKey
        {
            HideBtn,
            sweepOneTimeBtn,
            sweepManyTimesBtn,
            RestBtn,
        }

        public UISprite sweepSuccess;
        public UIButton sweepOneTimeBtn;
        public UIButton sweepManyTimesBtn;
        public UIButton HideBtn;
        public GameObject RestBtn;
        public GameObject FinishObj;
        public GameObject BeginObj;
        public GameObject Next;
        public GameObject Back;
        public NormalList NormalList;
    }
}
