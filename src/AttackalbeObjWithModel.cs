using GameBase;
using UnityEngine;

/// <summary>
/// Adds nothing of its own and is the type the activator works with.
/// </summary>
public class AttackalbeObjWithModel : AttackalbeObj
{
}
