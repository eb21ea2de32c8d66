/*
 * Holds an advert screen's data entry, texture and button, with jump and quit actions.
 */
using UnityEngine;

namespace UISystem
{
    public class AdvBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnJump, OnQuit
        }

        public GameUpdate.AdvPosition AdvData;
        public UITexture mUITexture;

        public UIButton Button;
    }
}
