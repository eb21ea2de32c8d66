/*
 * Holds a trigger button and separate task and achievement objects for an achievement tip. It has
 * no event keys.
 */
using UnityEngine;
using CSVData;

namespace UISystem
{
    public class GetAchieveTipBhvr : UIBehavior
    {
        public UIButton TriggerBtn;
        public GameObject TaskObj;
        public GameObject AchieveObj;
    }
}
