/*
 * Holds a list of banned words, loaded once from a text resource chosen by channel region. Filter
 * masks those words in a string, and Valid tests whether any appear. The instance is built and
 * loaded on the first read of Instance, so the list is filled before either method runs.
 */
using UnityEngine;
using System.Collections.Generic;

sealed class FilterWord
{
    private List<string> mWords = null;
	
    private static FilterWord mInstance = null;

    public static FilterWord Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FilterWord();
                mInstance.load();
            }
			return mInstance;
        }
    }
	
    private void load()
    {
		// The base list is the fallback for any region not named below; Taiwan loads the same
		// resource again.
		Object res = Resources.Load("FilterWords"); 

		if( ClientDef.ChannelRegion == ClientDef.ChannelRegionCode.eTaiWan )
		{			
			res = Resources.Load("FilterWords"); 
		}
		else if( ClientDef.ChannelRegion == ClientDef.ChannelRegionCode.eSouthKr )
		{			
			res = Resources.Load("FilterWords_kor"); 
		}
		else if( ClientDef.ChannelRegion == ClientDef.ChannelRegionCode.eEurope )
		{			
			res = Resources.Load("FilterWords_eng"); 
		}
		
		TextAsset word = res as TextAsset;
		// Each line of the asset becomes one entry, blank lines included; both Filter and Valid
		// skip empty entries.
		ByteReader reader = new ByteReader( word.bytes );
		
		string line = null;
		mWords = new List<string>();
		while((line = reader.ReadLine()) != null)
		{
			mWords.Add(line);
		}
    }
	
	public string Filter(string param)
    {
        string result = param;
        int count = mWords.Count;
        for (int i = 0; i < count; ++i)
        {
            if (string.IsNullOrEmpty(mWords[i]))
                continue;
            // Each match becomes a single asterisk whatever its length, and words apply in list
            // order, so later words see earlier results: with "ab" then "b", "abc" becomes "*c".
            result = result.Replace(mWords[i], "*");
        }
        return result;
    }
    
    public bool Valid(string param)
    {
        bool result = true;
        int count = mWords.Count;
        for (int i = 0; i < count; ++i)
        {
            // Returns false at the first non-empty word found anywhere in param, even inside a
            // longer word; if none is found, the result is true.
            if (param.Contains(mWords[i]) && !string.IsNullOrEmpty(mWords[i]))
            {
                result = false;
                break;
            }
        }
        return result;
    }
}
