/*
 * Gives attackable scene objects defaults for subclasses to override: position at the origin, no
 * game object, damage ignored and never dead.
 */
using UnityEngine;
using Gameplay;

public class AttackalbeObj : MonoBehaviour, ObNPMemberBase, IAttackable
{
    public int objId;

    protected AttackalbeObj()
    {
    }

    public virtual Vector3 GetPosition()
    {
        return Vector3.zero;
    }

    public virtual GameObject GetGameObject()
    {
        return null;
    }

    public virtual void TakeDamage(DamageParam param)
    {
    }
    public virtual bool IsDead()
    {
        return false;
    }
}
