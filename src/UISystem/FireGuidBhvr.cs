/*
 * Holds the fire guide's text objects, with press and release check actions.
 */
using UnityEngine;

namespace UISystem
{
    public class FireGuidBhvr : UIBehavior 
    {
        public enum GroupKey
        {
            OnPressCheck,
            OnReleaseCheck
        }
        public GameObject[] Texts = new GameObject[3];
    }
}
