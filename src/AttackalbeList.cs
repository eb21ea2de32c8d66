/*
 * Holds one static list of IAttackable objects shared by every caller; the getter returns the live
 * list itself, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackalbeList
{
    static private List<IAttackable> attackableList = new List<IAttackable>();

    static public List<IAttackable> GetAttackableList()
    {
        return attackableList;
    }

    static public void AddAttackable(IAttackable obj)
    {
        attackableList.Add(obj);
    }

    static public void RemoveAttackable(IAttackable obj)
    {
        attackableList.Remove(obj);
    }
}
