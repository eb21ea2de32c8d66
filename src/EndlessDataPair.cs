using System.Collections.Generic;

/// <summary>
/// A row of an EndlessList that EndlessPairItem shows as two items side by side.
/// </summary>
public class EndlessDataPair : IEndlessDataProvider
{
    /// <summary>The row's items, at most two.</summary>
    public List<IEndlessDataProvider> Provider = new List<IEndlessDataProvider>();

    public object GetData()
    {
        return Provider;
    }

    /// <summary>Groups the list two by two, in order; an odd last item makes a row of its own.</summary>
    public static List<IEndlessDataProvider> TransEquipListToDataPairs<T>(List<T> list) where T : IEndlessDataProvider
    {
        List<IEndlessDataProvider> pairs = new List<IEndlessDataProvider>();
        for (int i = 0; i < list.Count; i += 2)
        {
            EndlessDataPair pair = new EndlessDataPair();
            pair.Provider.Add(list[i]);
            if (i + 1 < list.Count)
            {
                pair.Provider.Add(list[i + 1]);
            }
            pairs.Add(pair);
        }
        return pairs;
    }
}
