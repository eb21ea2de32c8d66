/*
 * Static lookup from ushort ids to strings, created empty when the type initializes. Parse returns
 * the stored string, or string.Empty for an unknown id instead of throwing.
 */
using System.Collections.Generic;

public class PRCFuncCache
{
	private static Dictionary<ushort, string> mCache;

	private static bool mInit;

	public static Dictionary<ushort, string> Cache
	{
		get
		{
			return PRCFuncCache.mCache;
		}
	}

	public PRCFuncCache()
	{
	}

	static PRCFuncCache()
	{
		PRCFuncCache.mCache = new Dictionary<ushort, string>();
		PRCFuncCache.mInit = (0 != Gameplay.ConstantTable.GetInt(92776));
	}

	public static string Parse(ushort p)
	{
		ushort key = p;
		if (PRCFuncCache.mCache.ContainsKey(key))
		{
			return PRCFuncCache.mCache[key];
		}
		return string.Empty;
	}
}
