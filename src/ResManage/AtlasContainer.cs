/*
 * Registry of UIAtlas lists held in ScriptableObject assets: one shared common instance plus one
 * per UI index, each searched by atlas name.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using ResKit;

namespace ResManage
{
    //图集管理
    public class AtlasContainer : ScriptableObject
    {
        private static AtlasContainer mInstanceCommon;

        private static AtlasContainer[] mInstances = new AtlasContainer[ClientDef.UIDirCount];

        public static AtlasContainer InstanceCommon
        {
            get { return mInstanceCommon; }
        }

        public List<UIAtlas> AtalasList;

        public void InitInstanceCommon()
        {
            // Only the first registered common instance is kept.
            if (mInstanceCommon == null)
            {
                mInstanceCommon = this;
            }
        }

        public void InitInstance(int uiIndex)
        {

            // Later calls replace the entry; the index must lie below ClientDef.UIDirCount.
            mInstances[uiIndex] = this;
        }

        public static AtlasContainer GetInstance(int uiIndex)
        {
            return mInstances[uiIndex];
        }

        public UIAtlas GetAtlasByName(string name)
        {
            // Null entries are skipped and the first name match wins; no match gives null.
            foreach(UIAtlas mat in AtalasList)
            {
                if (mat != null)
                {
                    if (mat.name.CompareTo(name) == 0)
                    {
                        return mat;
                    }
                }
            }

            return null;
        }
    }
}
