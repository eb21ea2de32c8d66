using GameBase;
using UnityEngine;

/// <summary>
/// Keeps which kind of object it is; the type the activator works with.
/// </summary>
public class AttackalbeObjWithModel : AttackalbeObj
{
    private AttackalbeObjType mObjType;

    public AttackalbeObjWithModel()
    {
    }

    /// <summary>
    /// A subclass names the kind of object it is (WormSpawn: a common monster).
    /// </summary>
    public AttackalbeObjWithModel(AttackalbeObjType objType)
    {
        mObjType = objType;
    }
}
