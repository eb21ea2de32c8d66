using UnityEngine;

/// <summary>
/// Base of the items an EndlessList shows: the list sets the item's indexes and hands it the
/// data of its row.
/// </summary>
public abstract class EndlessItem : MonoBehaviour
{
    /// <summary>The index the wrap content gave the item's slot.</summary>
    public int WrapIndex;
    /// <summary>The index of the item's row in the list's data.</summary>
    public int RealIndex;

    /// <summary>Shows the row's data; items filled another way leave it empty.</summary>
    public virtual void SetData(IEndlessDataProvider dataOffer)
    {
    }

    /// <summary>Refreshes what the item shows from the data it already has; items that show nothing else leave it empty.</summary>
    public virtual void UpdateUI()
    {
    }
}
