/*
 * Loads one multi-sound asset by URL through ResKit.ObjCache and keeps its own list of SoundDef
 * copies taken from it. StartDownload records the URL and passes OnDownloadFinish as the
 * completion callback, and that callback fills DataList. DataList both holds the result and marks
 * the box as loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioClipBox
{
    /// <summary>
    /// Stays null until a download finishes and the cache returns an object for the URL;
    /// StartDownload treats a non-null list as already loaded.
    /// </summary>
    public List<SoundDef> DataList;
    
    private string mUrl;

    public void Clear()
    {
        if (DataList != null)
        {
            foreach (SoundDef clipInfo in DataList)
            {
                clipInfo.clip = null;
            }

            DataList.Clear();
        }
    }

    public void StartDownload(string url)
    {
        // Shorthand that requests cache type ECT_On.
        StartDownload(url, ResKit.ObjCache.CacheType.ECT_On);
    }

    public void StartDownload(string url, ResKit.ObjCache.CacheType type)
    {
        // After a load completes, repeat calls return here without a new request; calls made
        // before it completes each start another download and overwrite mUrl.
        if(DataList != null)
        {
            return;
        }
        mUrl = url;

        ResKit.ObjCache.StartDownload( 
                        new string[]{ mUrl }, 
                        new ResKit.OnAllLoadFinish(OnDownloadFinish),
                        null, type, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.ERG_Sound));
    }

    private void OnDownloadFinish()
    {
        if (mUrl != null)
        {
            // The cast assumes the cache holds a MultiSoundObj under this URL; a null lookup
            // leaves DataList null, so a later StartDownload can request again.
            MultiSoundObj obj = (MultiSoundObj)ResKit.ObjCache.GetObj(mUrl);

            if (obj != null)
            {
                DataList = new List<SoundDef>();
                foreach (SoundDef info in obj.sounds)
                {
                    // Each entry is copied into a new SoundDef, so Clear, which nulls clip on
                    // these copies, leaves the cached object's own entries unchanged.
                    SoundDef def = new SoundDef();
                    def.type = info.type;
                    def.texType = info.texType;
                    def.clip = info.clip;
                    
                    // A missing clip is only logged; the entry is still added, so DataList can
                    // hold entries whose clip is null.
                    if (def.clip == null)
                    {
                        Debug.LogError("Audio :" + def.type + "can't cache Clip.. please Check " + mUrl);
                    }
                    DataList.Add(def);
                }
            }

        }
    }
}
