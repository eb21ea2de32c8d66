/*
 * Gives callers an object's GameObject and its FuncObjFilter kind.
 */
using Gameplay;
using UnityEngine;


public interface IFuncObj
{
    GameObject GetGameObject();
    FuncObjFilter GetFuncObjType();
}
