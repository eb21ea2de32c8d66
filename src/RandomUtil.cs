using System.Collections.Generic;

/// <summary>
/// Random picks through the engine's random generator.
/// </summary>
public static class RandomUtil
{
    /// <summary>An index from 0 up to, not including, count.</summary>
    public static int RandomIndex(int count)
    {
        return UnityEngine.Random.Range(0, count);
    }

    /// <summary>
    /// count different elements of list in random order; all of them when count is larger.
    /// </summary>
    public static List<T> RandomByCount<T>(IList<T> list, int count)
    {
        List<T> rest = new List<T>(list);
        List<T> chosen = new List<T>();
        while (chosen.Count < count && rest.Count > 0)
        {
            int index = RandomIndex(rest.Count);
            chosen.Add(rest[index]);
            rest.RemoveAt(index);
        }
        return chosen;
    }
}
