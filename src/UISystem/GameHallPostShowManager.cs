/*
 * Remembers one window to open the next time the hall opens. SetPostShow stores the choice, and
 * ShowWindow, which GameHallWindow.OpenWindow calls after its refresh, opens that window once and
 * resets the choice to WinHall. Unless the stored flag excludes it, ShowWindow also opens the
 * outland portal window, then clears the flag, so each SetPostShow lasts for one hall opening.
 */
using UnityEngine;

namespace UISystem
{
    public class GameHallPostShowManager
    {
        public enum WinType
        {
            WinHall,
            WinEnhanceWeapon,
            WinEnhanceMercenary,
            WinTaskOverArena,
            /// <summary>
            /// Arena is another name for the same value, so either one selects the task-over arena
            /// view.
            /// </summary>
            Arena = WinTaskOverArena,
            WinBag,
        }
        private static GameHallPostShowManager mInstance;

        private WinType mWinType = WinType.WinHall;
        private bool mExcudeOutlandEnter = false;


        public static GameHallPostShowManager Instance
        {
            get{
                // Created on first use; the single instance then lives for the rest of the
                // process.
                if( mInstance == null )
                    mInstance = new GameHallPostShowManager();
                return mInstance;
            }
        }

        public void SetPostShow(WinType winType, bool excudeOutlandEnter)
        {
            mWinType = winType;
            mExcudeOutlandEnter = excudeOutlandEnter;
        }

        public void ShowWindow()
        {
            switch (mWinType)
            {
                case WinType.WinEnhanceWeapon:
                {
                    // Passing null makes the enhance window fall back to the main weapon when it
                    // refreshes.
                    Gameplay.BehaviourLocator<Gameplay.EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().BeginEnhanceWithEquip(null);
                    break;
                }

                case WinType.WinEnhanceMercenary:
                {
                    Gameplay.BehaviourLocator<Gameplay.MercenaryInfo2, MercenaryInfoBhvr>.GetInstance().OpenWindow();
                    break;
                }

                case WinType.WinTaskOverArena:
                {
                    Gameplay.BehaviourLocator<Gameplay.TaskOverArenaView, TaskOverArenaBhvr>.GetInstance().OpenWindow();
                    break;
                }

                case WinType.WinBag:
                {
                    Gameplay.BehaviourLocator<Gameplay.BagPanel, BagBhvr>.GetInstance().OpenWindow();
                    break;
                }
            }
            
            mWinType = WinType.WinHall;

            if (!mExcudeOutlandEnter)
                Gameplay.BehaviourLocator<Gameplay.OutlandPortalWindow, OutlandPortalBhvr>.GetInstance().OpenWindow();
            
            mExcudeOutlandEnter = false;
        }
    }
}
