/*
 * Holds a message box: a content label, three alternative button roots (single, double and
 * horizontal double) with their own labels, a checkbox and background sprites, with one OnBtnClick
 * key.
 */
using UnityEngine;
using CSVData;

namespace UISystem
{
    public class MessageBoxBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnBtnClick,
        }

        public UILabel ContentText;

        public GameObject SingleRootObj;
        public GameObject DoubleRootObj;
        public GameObject HorizonDoubleRootObj;

        /// <summary>
        /// Each layout has its own labels, so button text must go to the labels of the root being
        /// shown.
        /// </summary>
        public UILabel DoubleBtnLabel0;
        public UILabel DoubleBtnLabel1;
        public UILabel HorizonDoubleBtnLabel0;
        public UILabel HorizonDoubleBtnLabel1;

        public UILabel SingleBtnLabel;

        public UIToggle checkBox;

        public UISprite[] BackGround;
    }
}
