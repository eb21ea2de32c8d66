/*
 * Holds the mail NormalList, its UIGrid, a no-mail object and the list root, with OnHideBtn = 0
 * and OnGetAll = 1.
 */
using UnityEngine;

namespace UISystem
{
    public class Mailbhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHideBtn = 0,
            OnGetAll = 1,
        }


        public NormalList MailList;
        public UIGrid MailGrid;
        public GameObject NoMailObj;

        public GameObject ListObj;
    }
}
