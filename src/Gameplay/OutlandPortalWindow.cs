using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Each portal entry pairs an unlock check with the action run when it is clicked.
    /// </summary>
    public sealed class OutlandPortalWindow : BhvrViewBase<OutlandPortalWindow, UISystem.OutlandPortalBhvr>
    {
        public abstract class UnlockCondition
        {
            public abstract bool IsConditionFill();
        }

        public abstract class ClickAction
        {
            public abstract void Do();
        }

        /// <summary>
        /// The main map entry is always open.
        /// </summary>
        public class MainMapUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                return true;
            }
        }

        public class MainMapClick : ClickAction
        {
            public override void Do()
            {
                BhvrViewBase<MainMapWindow, UISystem.MainMapBhvr>.jgz().nxq();
            }
        }

        public class NoEndUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                // Endless mode opens once the main map reports the first outland of NoEnd group 1
                // as unlocked.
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
                BhvrViewBase<NoEnd, UISystem.NoEndBhvr>.jgz().nxq();
            }
        }

        public class WeeklyActUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                // Opens when the newest unlocked weekly challenge id is 10000 or more.
                int maxUnlockOutlandId = GameContext.awo().bft(EOutlandType.WeeklyChallenge);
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
                BhvrViewBase<WeeklyActData, WeeklyActFBBhvr>.jgz().nxq();
            }
        }
        
        public class ArenaUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                // Same 10000 threshold as the weekly challenge, checked against arena progress.
                int maxUnlockOutlandId = GameContext.awo().bft(EOutlandType.Arena);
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
                BhvrViewBase<ArenaPanel, ArenaBhvr>.jgz().nxq();
            }
        }
        
        public class RobUnlock : UnlockCondition
        {
            public override bool IsConditionFill()
            {
                int maxUnlockOutlandId = GameContext.awo().bft(EOutlandType.Rob);
                // The raid uses a higher threshold, 18000, than the weekly challenge and arena.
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
                BhvrViewBase<RobPanel, UISystem.RobBhvr>.jgz().nxq();
            }
        }
        
        private Vector3 originPosition;
        private Vector3 targetPosition;
        /// <summary>
        /// Per portal item, the key decides whether the entry is unlocked and the value runs on
        /// click.
        /// </summary>
        private Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, KeyValuePair<UnlockCondition, ClickAction>> portalActions = new Dictionary<UISystem.OutlandPortalBhvr.OutlandItem, KeyValuePair<UnlockCondition, ClickAction>>();
    }
}
