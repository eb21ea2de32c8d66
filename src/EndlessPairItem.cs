using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// endless item that renders as pair or item
/// this script only takes control of the logic, not the ui
/// to genenrate a pair, just set data as EndlessDataPair
/// and any other data will be render as a single item
/// </summary>
public class EndlessPairItem : EndlessItem 
{
	public List<EndlessItem> Items;

	public override void SetData (IEndlessDataProvider dataOffer)
	{
		EndlessDataPair pair = null;
		if (dataOffer is EndlessDataPair) 
		{
			pair = dataOffer as EndlessDataPair;
		}
		else if (dataOffer != null)
		{
			pair = new EndlessDataPair();
			pair.Provider.Add(dataOffer);
		}
		
		// Data that is not an EndlessDataPair fills the first sub-item alone; null data leaves the
		// sub-items unchanged, and OnSetDataDone is not called for it.
		if (pair != null) 
		{
			// Sub-items beyond the pair's provider count are hidden, so a short pair leaves the
			// extra slots empty.
			for (int i = 0; i < Items.Count; i++) 
			{
				if (i < pair.Provider.Count) 
				{
					Items[i].gameObject.SetActive (true);
					Items[i].SetData (pair.Provider[i]);
				} 
				else 
				{
					Items[i].gameObject.SetActive (false);
				}
			}

            OnSetDataDone();
		}
	}

    /// <summary>
    /// Override point that runs after every sub-item has been filled or hidden.
    /// </summary>
    public virtual void OnSetDataDone()
    {

    }
}
