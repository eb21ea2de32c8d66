/// <summary>
/// The category bits of a function object (IFuncObj); a filter is a set of them.
/// </summary>
public struct FuncObjFilter
{
    public static readonly FuncObjFilter FUNC_MONSTER = new FuncObjFilter(1);

    private int mBits;

    private FuncObjFilter(int bits)
    {
        mBits = bits;
    }

    /// <summary>
    /// True when the bits of num lie within mask.
    /// </summary>
    public static bool NumIsWithinBitMask(FuncObjFilter num, FuncObjFilter mask)
    {
        return (num.mBits & mask.mBits) != 0;
    }
}
