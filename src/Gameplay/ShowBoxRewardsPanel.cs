/*
 * Shows the rewards of a treasure-box draw. OnDrawAnswer keeps only answers whose GroupId is a
 * treasure-box shop entry. ShowRewards resets the per-draw state and builds one EquipItem per
 * returned ulid, and ShowItems then fills the one-item or ten-item layout after a short delay. A
 * single reward also opens the new-equipment window, which hides the buttons until OnEquipShown
 * brings them back. mBack supplies the ulids and counts for the whole showing.
 */
namespace Gameplay
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public sealed partial class ShowBoxRewardsPanel : BehaviourLocator<ShowBoxRewardsPanel, ShowBoxRewardsBhvr>
    {
        private PlayerEquipGroupPacket mBack;
        public int currentIndex;
        private bool[] mIsOwnTag;
        private uint mEndlessHandler;
        private ECoinFamily mCoinType;
        public bool isFinished;
        private float mTimer;
        /// <summary>
        /// Keyed by the reward's position in UlidList. The single-reward path removes its entry and
        /// adds a copy to convertedItems, while the several-reward path leaves every entry in
        /// place.
        /// </summary>
        public Dictionary<int, EquipItem> pendingEquips = new Dictionary<int, EquipItem>();
        public List<EquipItem> convertedItems = new List<EquipItem>();
        private List<EquipItem> mItemsSave = new List<EquipItem>();

        private IEnumerator ShowItems()
        {
            yield return new WaitForSeconds(0.0625f);
            // The count picks the layout: one item uses OnesItems and more items use TensItems.
            // TensItems needs at least as many slots as the answer has items.
            if (mItemsSave.Count == 1)
            {
                GetBhvr().OneChouObj.SetActive(true);
                GetBhvr().TenChouObj.SetActive(false);
                GetBhvr().ExpCount.text = "恭喜抽到1个战宠";
                for (int i = 0; i < mItemsSave.Count; ++i)
                {
                    GetBhvr().OnesItems[i].SetEquip(mItemsSave[i], mBack.UlidList[i].mUlid);
                }
            }
            else if (mItemsSave.Count > 1)
            {
                GetBhvr().OneChouObj.SetActive(false);
                GetBhvr().TenChouObj.SetActive(true);
                GetBhvr().ExpCount.text = "恭喜抽到10个战宠";
                for (int i = 0; i < mItemsSave.Count; ++i)
                {
                    GetBhvr().TensItems[i].SetEquip(mItemsSave[i], mBack.UlidList[i].mUlid);
                }
            }

            // With several items the animation starts on slot 7, mTimer is set to 4.458 seconds,
            // and isFinished is already set here.
            if (mItemsSave.Count > 1)
            {
                isFinished = true;
                mTimer = 4.458f;
                currentIndex = 7;
                GetBhvr().TensItems[currentIndex].GetComponent<Animator>().Play("xianshi");
                GetBhvr().TenLabel.SetActive(false);
                GetBhvr().OneLabel.SetActive(false);
            }
            else
            {
                // currentIndex is still 0, as ShowRewards left it. The single reward is therefore
                // shown in the new-equipment window and moved from pendingEquips to convertedItems
                // with the count taken from the answer.
                if (pendingEquips.ContainsKey(currentIndex))
                {
                    var newBizData = new EquipItem(pendingEquips[currentIndex].BizType);
                    newBizData.ItemCount = mBack.UlidList[currentIndex].mCount;
                    BehaviourLocator<NewWeapon, NewWeaponBhvr>.GetInstance().ShowEquip(EquipItem.GetIDFromItemUlid(mBack.UlidList[currentIndex].mUlid), new NewWeapon.EquipShowCallBack(OnEquipShown));
                    pendingEquips.Remove(currentIndex);
                    convertedItems.Add(newBizData);
                }
                GetBhvr().OnesItems[0].GetComponent<Animator>().Play("xianshi");
                GetBhvr().ButtonAnimationPlay();
                GetBhvr().ButtonSetActive.SetActive(false);
                GetBhvr().TenLabel.SetActive(false);
                GetBhvr().OneLabel.SetActive(false);
            }

            // Counts the opened box in the player info using the ulid at currentIndex, which is 0
            // for one reward and 7 for several.
            ChatRequester.IncPlayerInfo(EPlayerInfoTag.OpenBoxTimes, mBack.UlidList[currentIndex].mUlid);
            GetBhvr().SoundButton.SendMessage(Message.BTN_CLICK, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>A draw's answer is shown here when it names a treasure box of the shop table.</summary>
        public override void Init()
        {
            base.Init();
            NetworkDispatcher.GetInstance().Register<PlayerEquipGroupPacket>(OnDrawAnswer);
        }

        private void OnDrawAnswer(PlayerEquipGroupPacket packet)
        {
            CSVData.ItemBizTemplate.ItemBizData box = CSVData.ItemBizTemplate.Instance.GetItemBizDataByBizId(packet.GroupId);
            // Ignores answers whose GroupId is missing from the shop table or names a different
            // shop type.
            if (box != null && box.ItemBizType == EItemBizType.E_ItemBiz_TreasureBoxShop)
            {
                ShowRewards(packet, box.CostType);
            }
        }

        /// <summary>
        /// Opens the window on the items a box draw gave (GroupId the box's shop index, UlidList the
        /// items), one at a time or as ten.
        /// </summary>
        public void ShowRewards(PlayerEquipGroupPacket back, ECoinFamily coinType)
        {
            // Every per-draw field is reset before the window opens, so nothing from an earlier
            // draw remains when ShowItems runs.
            mBack = back;
            mCoinType = coinType;
            currentIndex = 0;
            isFinished = false;
            mItemsSave.Clear();
            pendingEquips.Clear();
            for (int i = 0; i < back.UlidList.Length; i++)
            {
                EquipItem item = new EquipItem(back.UlidList[i].mUlid);
                mItemsSave.Add(item);
                pendingEquips[i] = item;
            }
            OpenWindow();
            CoroutineUtil.StartCoroutine(ShowItems());
        }

        /// <summary>The new equipment's window was closed: the buttons hidden while it showed come back.</summary>
        private void OnEquipShown()
        {
            GetBhvr().ButtonSetActive.SetActive(true);
        }
    }
}
