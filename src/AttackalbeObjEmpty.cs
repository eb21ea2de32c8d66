using UnityEngine;

/// <summary>
/// An attackable object with no model of its own, added to a thrown or rolled projectile so it
/// can be shot down: it takes hits until its health is gone, then its object is destroyed.
/// </summary>
public class AttackalbeObjEmpty : AttackalbeObj
{
    private float maxHP;
    private float hp;

    public void SetMaxHP(float value)
    {
        maxHP = value;
        hp = value;
    }

    public override Vector3 GetPosition()
    {
        return transform.position;
    }

    public override GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Dead once it had health and has lost it all.
    /// </summary>
    public override bool IsDead()
    {
        return maxHP > 0f && hp <= 0f;
    }

    public override void TakeDamage(DamageParam param)
    {
        if (IsDead())
        {
            return;
        }
        hp -= param.dmg;
        if (IsDead())
        {
            Object.Destroy(gameObject);
        }
    }

    public void Start()
    {
        AttackalbeList.AddAttackable(this);
    }

    public void OnDestroy()
    {
        AttackalbeList.RemoveAttackable(this);
    }
}
