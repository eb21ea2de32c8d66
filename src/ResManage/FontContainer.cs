/*
 * A Unity asset that holds a list of UI fonts. Each instance registers itself in a static slot for
 * its UI directory index, so other code can fetch it by index and look up a font by name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ResManage
{
    public class FontContainer : ScriptableObject
    {
        public List<UIFont> FontList;

        /// <summary>
        /// Sized by ClientDef.UIDirCount. An index outside that range throws in both InitInstance
        /// and GetInstance, and a slot that was never registered returns null.
        /// </summary>
        private static FontContainer[] mInstances = new FontContainer[ClientDef.UIDirCount];

        public void InitInstance(int uiIndex)
        {
            mInstances[uiIndex] = this;
        }

        public static FontContainer GetInstance(int uiIndex)
        {
            return mInstances[uiIndex];
        }

        /// <summary>
        /// Scans in list order and returns the first non-null font whose name compares equal, or
        /// null when none does.
        /// </summary>
        public UIFont GetFontByName(string name)
        {
            foreach (var font in FontList)
            {
                if (null != font)
                {
                    if (0 == font.name.CompareTo(name))
                    {
                        return font;
                    }
                }
            }
            return null;
        }
    }
}
