namespace Gameplay
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class TargetShowPanel : BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>
    {
        /// <summary>
        /// Hint entries are keyed by int, and each one carries its own timer and format parameters.
        /// </summary>
        private Dictionary<int, _Item> mItems = new Dictionary<int, _Item>();
        public bool IsVisible;

        public TargetShowPanel()
        {
        }

        private sealed class _Item
        {
            public CSVData.MessageInfo mData;

            public object[] param;
            public float mTimer;
        }

        /// <summary>
        /// Shows the message on the label of its FontIndex, replacing the one there. A static message
        /// stays until CloseMsg; any other goes after the Bhvr's ShowTime.
        /// </summary>
        public void ShowTargetMsg(CSVData.MessageInfo data, object[] param, bool isStatic)
        {
            _Item item = new _Item();
            item.mData = data;
            item.param = param;
            item.mTimer = isStatic ? 0f : Time.time + GetBhvr().ShowTime;
            mItems[data.FontIndex] = item;
            UILabel label = GetBhvr().Labels[data.FontIndex];
            label.text = string.Format(Localization.Get(data.Param1), param ?? new object[0]);
            label.color = data.Color;
            UISystem.UITools.SetActive(label.gameObject, true);
            IsVisible = true;
            OpenWindow();
        }

        /// <summary>Takes every message down and closes the window.</summary>
        public void CloseMsg()
        {
            foreach (int fontIndex in mItems.Keys)
            {
                UISystem.UITools.SetActive(GetBhvr().Labels[fontIndex].gameObject, false);
            }
            mItems.Clear();
            IsVisible = false;
            CloseWindow();
        }

        /// <summary>Takes down the messages whose time is up; the window closes with the last one.</summary>
        public override void Tick()
        {
            base.Tick();
            if (!isActive || mItems.Count == 0)
            {
                return;
            }
            List<int> expired = new List<int>();
            foreach (KeyValuePair<int, _Item> pair in mItems)
            {
                if (pair.Value.mTimer > 0f && Time.time >= pair.Value.mTimer)
                {
                    expired.Add(pair.Key);
                }
            }
            foreach (int fontIndex in expired)
            {
                mItems.Remove(fontIndex);
                UISystem.UITools.SetActive(GetBhvr().Labels[fontIndex].gameObject, false);
            }
            if (expired.Count > 0 && mItems.Count == 0)
            {
                CloseMsg();
            }
        }
    }
}
