/*
 * Builds the portal window that leads to five modes: main map, endless, weekly challenge, arena
 * and rob. AddBehaviour pairs each portal item with an UnlockCondition, a ClickAction and a tip
 * for when it is locked. OpenWindow shows each item's lock by asking its condition, and a click
 * asks again, so a portal that unlocked meanwhile lets the click through. An open portal closes
 * this window before running its action; a locked one only shows its tip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed class OutlandPortalWindow : BhvrViewBase<OutlandPortalWindow, UISystem.OutlandPortalBhvr>
    {
        /// <summary>
        /// Rule deciding whether a portal is open, asked each time the window opens and each time
        /// its portal is clicked.
        /// </summary>
        public abstract class UnlockCondition
        {
            public abstract bool IsConditionFill();
        }

        /// <summary>
        /// What an open portal does when clicked.
        /// </summary>
        public abstract class ClickAction
        {
            public abstract void Do();
        }

        public class MainMapUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                // The main map portal is never locked.
                return true;
            }
        }

        public class MainMapClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<MainMapWindow, UISystem.MainMapBhvr>.GetInstance().OpenWindow();
            }
        }

        public class NoEndUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                // Open once the first row of endless chapter 1 is unlocked.
                int firstUnlockOutlandId = CSVData.Outland.Instance.GetOutlandDataList(EOutlandType.NoEnd, 1)[0].OutlandId;
                if (CSVData.Outland.Instance.IsMainMapOutlandUnlocked(firstUnlockOutlandId))
                {
                    return true;
                }
                return false;
            }
        }

        public class NoEndClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<NoEnd, UISystem.NoEndBhvr>.GetInstance().OpenWindow();
            }
        }

        public class WeeklyActUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                int maxUnlockOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(EOutlandType.WeeklyChallenge);
                // Compares the raw id: any highest unlocked id from 10000 up opens the portal,
                // 9999 keeps it locked.
                if (maxUnlockOutlandId >= 10000)
                {
                    return true;
                }
                return false;
            }
        }

        public class WeeklyActClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<WeeklyActData, WeeklyActFBBhvr>.GetInstance().OpenWindow();
            }
        }
        
        public class ArenaUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                int maxUnlockOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(EOutlandType.Arena);
                // Same rule as the weekly challenge portal, with the arena's highest unlocked id.
                if (maxUnlockOutlandId >= 10000)
                {
                    return true;
                }
                return false;
            }
        }

        public class ArenaClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<ArenaPanel, ArenaBhvr>.GetInstance().OpenWindow();
            }
        }
        
        public class RobUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                int maxUnlockOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(EOutlandType.Rob);
                // Same form of rule, with the rob mode's highest unlocked id and a bound of 18000.
                if (maxUnlockOutlandId >= 18000)
                {
                    return true;
                }
                return false;
            }
        }
        
        public class RobClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<RobPanel, UISystem.RobBhvr>.GetInstance().OpenWindow();
            }
        }
        
        private Vector3 originPosition;
        private Vector3 targetPosition;
        /// <summary>
        /// Keyed by portal item: the pair's Key is the unlock rule and its Value the click action.
        /// </summary>
        private Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, KeyValuePair<UnlockCondition, ClickAction>> portalActions = new Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, KeyValuePair<UnlockCondition, ClickAction>>();

        /// <summary>The tip a locked portal gives, by portal.</summary>
        private Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, StaticText.TextType> lockTips = new Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, StaticText.TextType>();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            UISystem.OutlandPortalBhvr portal = GetBhvr();
            AddPortal(portal.MainMapItem, new MainMapUnlock(), new MainMapClick(), StaticText.TextType.WL_PELRITIA_JUMP_TIPS_MAP_LOCK);
            AddPortal(portal.NoEndItem, new NoEndUnlock(), new NoEndClick(), StaticText.TextType.WL_PELRITIA_JUMP_TIPS_NOEND_LOCK);
            AddPortal(portal.WeeklyActItem, new WeeklyActUnlock(), new WeeklyActClick(), StaticText.TextType.WL_PELRITIA_JUMP_TIPS_WEEKLYACT_LOCK);
            AddPortal(portal.ArenaItem, new ArenaUnlock(), new ArenaClick(), StaticText.TextType.ST_ModeLocked);
            AddPortal(portal.RobItem, new RobUnlock(), new RobClick(), StaticText.TextType.WL_PELRITIA_JUMP_TIPS_ISLAND_LOCK);
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.HideBtn, CloseWindow);
            // Each lambda fetches its item when clicked and looks it up in portalActions.
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.MainMap, () => OnPortalClick(GetBhvr().MainMapItem));
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.NoEnd, () => OnPortalClick(GetBhvr().NoEndItem));
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.WeeklyAct, () => OnPortalClick(GetBhvr().WeeklyActItem));
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.Arena, () => OnPortalClick(GetBhvr().ArenaItem));
            portal.RegisterMessage(UISystem.OutlandPortalBhvr.GroupKey.Rob, () => OnPortalClick(GetBhvr().RobItem));
        }

        private void AddPortal(UISystem.OutlandPortalBhvr.OutlandItem item, UnlockCondition unlock, ClickAction click, StaticText.TextType lockTip)
        {
            // Indexer assignment replaces an earlier entry for the same item instead of throwing.
            portalActions[item] = new KeyValuePair<UnlockCondition, ClickAction>(unlock, click);
            lockTips[item] = lockTip;
        }

        /// <summary>Shows each portal locked or open by its unlock rule.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            foreach (KeyValuePair<UISystem.OutlandPortalBhvr.OutlandItem, KeyValuePair<UnlockCondition, ClickAction>> portal in portalActions)
            {
                // The lock object shows while the condition fails.
                UISystem.UITools.SetActive(portal.Key.LockObj, !portal.Value.Key.IsConditionFill());
            }
        }

        /// <summary>An open portal closes the portal window and opens its mode; a locked one tells why.</summary>
        private void OnPortalClick(UISystem.OutlandPortalBhvr.OutlandItem item)
        {
            // Only items added in AddBehaviour reach here; the dictionary indexer throws for any
            // other.
            KeyValuePair<UnlockCondition, ClickAction> portal = portalActions[item];
            if (!portal.Key.IsConditionFill())
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(lockTips[item]));
                return;
            }
            // This window is closed first, then the action opens the mode's own window.
            CloseWindow();
            portal.Value.Do();
        }
    }
}
