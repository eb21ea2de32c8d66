using UnityEngine;
using System.Collections.Generic;
using GameUpdate;
using CSVData;

namespace Gameplay
{
    /// <summary>
    /// Window controller for important messages, paired with ImportantShowBhvr.
    /// </summary>
    public sealed class ImportantShowWindow : BehaviourLocator<ImportantShowWindow, UISystem.ImportantShowBhvr>
    {
		/// <summary>
		/// A queued message with its display timer and formatting parameters.
		/// </summary>
		private sealed class _Item
		{
			public CSVData.MessageInfo mData;
			public float mTimer;
			public object[] param;
		};        
		
		private List<_Item > items = new List<_Item>();

        /// <summary>
        /// Shows the message (its Param1 text formatted with param, in its colour) above the older ones;
        /// it goes after time seconds, or, with a time of 0, when newer messages push it off the labels.
        /// </summary>
        public void ShowImportantMsg(CSVData.MessageInfo data, object[] param, float time = 0f)
        {
            _Item item = new _Item();
            item.mData = data;
            item.param = param;
            item.mTimer = time;
            items.Add(item);
            UISystem.ImportantShowBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                while (items.Count > bhvr.LabelList.Length)
                {
                    items.RemoveAt(0);
                }
            }
            Refresh();
            OpenWindow();
        }

        /// <summary>Counts the messages' time down, drops the ones whose time is up and closes when none is left.</summary>
        public override void Tick()
        {
            base.Tick();
            if (!isActive)
            {
                return;
            }
            bool changed = false;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].mTimer > 0f)
                {
                    items[i].mTimer -= Time.deltaTime;
                    if (items[i].mTimer <= 0f)
                    {
                        items.RemoveAt(i);
                        changed = true;
                    }
                }
            }
            if (changed)
            {
                Refresh();
                if (items.Count == 0)
                {
                    CloseWindow();
                }
            }
        }

        /// <summary>Puts the newest message on the first label, the one before it on the next, and clears the rest.</summary>
        private void Refresh()
        {
            UISystem.ImportantShowBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            for (int i = 0; i < bhvr.LabelList.Length; i++)
            {
                UILabel label = bhvr.LabelList[i];
                if (i < items.Count)
                {
                    _Item item = items[items.Count - 1 - i];
                    label.text = string.Format(Localization.Get(item.mData.Param1), item.param ?? new object[0]);
                    label.color = item.mData.Color;
                }
                else
                {
                    label.text = string.Empty;
                }
            }
        }
    }
}
