using System.Collections.Generic;

/// <summary>
/// The function objects (IFuncObj) of the level, kept in one list that the objects join and
/// leave themselves.
/// </summary>
public static class FuncObjRegistry
{
    private static List<IFuncObj> sFuncList = new List<IFuncObj>();

    public static List<IFuncObj> GetFuncList()
    {
        return sFuncList;
    }
}
