/*
 * Holds the chat screen's widgets: the main and channel toggles, ID and public input objects, the
 * BiaoQing frame and sprites, and the chat item prefab, grid and scroll bar. It also holds
 * per-channel new-message markers, the send button with its countdown label, the private ID and
 * text inputs, the help-defence object, and the trumpet count label and sending objects.
 */
using UnityEngine;

namespace UISystem
{
    public class ChatBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnSelectBiaoQing,
            OnSubmitText,
            OnTabClick,
            ShowBiaoQingFrame,
            OnHide,
            OnCloseBiaoQing,
            OnHelpDefence
        }

        public UIToggle MainCheckBox;

        public UIToggle[] CheckBtns;

        public GameObject IDInputObj;

        public GameObject PublicInputObj;

        public GameObject BiaoQingFrame;

        public GameObject ChatItemPrefab;

        public UIScrollBar ScrollBar;

        public UISprite CommonHasNewMsg;

        public UISprite PersonHasNewMsg;

        public UISprite WarbandHasNewMsg;

        public UIButton SendMsgBtn;

        public ChatGrid grid;

        public UIInput PrivateCidInput;

        public UIInput TextInputer;

        public UILabel BtnCountDown;

        public UISprite[] BiaoQingSps;

        public GameObject helpDefence;
        public UIToggle OnPostShowAnim;

        public UILabel LabelTrumpetCount;

        //喇叭使用
        public GameObject goSendObj;
        public UIInput publicInputText;
        public GameObject goComposite;
        public GameObject goRoom;
        public GameObject goTrumpet;
    }
}
