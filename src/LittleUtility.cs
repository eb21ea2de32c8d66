using UnityEngine;
using GameBase;

/// <summary>
/// A gadget a player puts out with a gadget weapon: its mesh and animation are loaded from
/// meshURL and animURL, and once set up (Init) it is a monster-type function object of the level,
/// so its NavMeshAgent walks where monsters may walk.
/// </summary>
public class LittleUtility : MonoBehaviour, IFuncObj
{
    public string meshURL;
    public string animURL;

    /// <summary>
    /// The weapon that put the gadget out.
    /// </summary>
    public WeaponBase UseWeapon;

    public void Init()
    {
        if (!FuncObjRegistry.GetFuncList().Contains(this))
        {
            FuncObjRegistry.GetFuncList().Add(this);
        }
        UpdatewalkableMask();
    }

    /// <summary>
    /// Gives the gadget's NavMeshAgent the level's monster mask (the open doors).
    /// </summary>
    public void UpdatewalkableMask()
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent != null && UseWeapon != null && UseWeapon.GameLevel != null && UseWeapon.GameLevel.GetGamePlay() != null)
        {
            agent.walkableMask = UseWeapon.GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(NavMeshManager.NavMeshMaskType.MonsterMask);
        }
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public FuncObjFilter GetFuncObjType()
    {
        return FuncObjFilter.FUNC_MONSTER;
    }

    public void OnDestroy()
    {
        FuncObjRegistry.GetFuncList().Remove(this);
    }
}
