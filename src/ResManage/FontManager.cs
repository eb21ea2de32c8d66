/*
 * A lazily created singleton that downloads one font bundle named after the UI directory. It
 * copies that bundle's fonts into a dictionary keyed by font name and then answers lookups by
 * name. LoadFont has to finish before GetFontByName can find anything. Once loading is done, a
 * later LoadFont call runs its callback at once and does not download again.
 */
using System.Collections.Generic;
using ShareCode.AC;

namespace ResManage
{
    public class FontManager : ObNPMemberBase
    {

        public delegate void DownloadCallback();

        private static FontManager s_Instance = null;

        private Dictionary<string, UIFont> m_FontDic;

        private string m_FileName;
        private bool m_LoadFinishState;

        public static FontManager Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = new FontManager();
                    s_Instance.Init();
                }
                return s_Instance;
            }
        }

        void Init()
        {
            m_FontDic = new Dictionary<string, UIFont>();
            // With a directory name of "X" this gives "UIFont1X"-style names of the form "UIFont"
            // followed by the name, e.g. "UIFontX".
            m_FileName = string.Format("UIFont{0}", ClientDef.UIDirName);
            m_LoadFinishState = (0 != 0);
        }

        public void LoadFont(DownloadCallback callback)
        {
            if (m_LoadFinishState)
            {
                if (null != callback)
                {
                    callback();
                }
                return;
            }
            m_LoadFinishState = (0 != 0);
            // Runs when the download completes. If the cache has no object under the file name, or
            // the object is not a FontContainer, it returns without setting the finished flag and
            // without calling the callback.
            ResKit.OnAllLoadFinish onLoadHandle = delegate
                {
                    FontContainer loadContainer = ResKit.ObjCache.GetObj(m_FileName) as FontContainer;
                    if (null == loadContainer)
                    {
                        return;
                    }
                    for (int i = 0; i < loadContainer.FontList.Count; ++i)
                    {
                        UIFont loadFont = loadContainer.FontList[i];
                        if (null == loadFont)
                        {
                            continue;
                        }
                        // Dictionary.Add throws on a duplicate key, so two fonts with the same
                        // name would throw here.
                        m_FontDic.Add(loadFont.name, loadFont);
                    }
                    // The flag is set before the callback runs, so any LoadFont call from this
                    // point on returns at once through its own callback.
                    m_LoadFinishState = true;
                    if (null != callback)
                    {
                        callback();
                    }
                };

            string[] fileNameArray = new string[1];
            fileNameArray[0] = m_FileName;

            // Requests the single file, kept in the cache forever, using the path type of the
            // Strip resource group. onLoadHandle is passed as the handler for when loading
            // finishes.
            ResKit.ObjCache.StartDownload(fileNameArray, onLoadHandle, null,
                ResKit.ObjCache.CacheType.Forever, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Strip));
        }

        /// <summary>
        /// Returns null for an unknown name, and for every name until loading has finished.
        /// </summary>
        public UIFont GetFontByName(string name)
        {
            if (m_FontDic.ContainsKey(name))
            {
                return m_FontDic[name];
            }
            return null;
        }
    }

}
