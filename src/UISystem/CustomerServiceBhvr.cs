/*
 * Holds the customer service screen's list and grid with its item prefab and panel, the send
 * inputs, the sure button, the type toggles and QCheckbox.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// 客服主界面
    /// </summary>
    public class CustomerServiceBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtn,
            SureBtn
        }

        public NormalList NormalList;

        public UIGrid Grid;

        public GameObject mItemPrefab;

        public GameObject ItemListPanle;

        public List<UIInput> SendInputList;

        public UIButton SureBtn;

        public List<UIToggle> TypeCheckbox;

        public UIToggle QCheckbox;
    }
}
