/*
 * A ragdoll target that adds itself to AttackalbeList in Start, removes itself in OnDestroy, and
 * always reports that it is not dead. When damage arrives with a nonzero direction, TakeDamage
 * picks a force scale from the weapon's item type and finds the ragdoll rigidbody tagged with the
 * matching hit box. It then starts a coroutine that pushes that body with repeated impulses.
 * GetPosition and GetGameObject read fields cached in Start, so they need Start to have run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AttackalbeObjRagdoll : AttackalbeObj
{
    private GameObject _gameObject;
    private Transform _transform;

    public ECampIndex mCampIndex = ECampIndex.Wild;

    public bool isHumanoid = false;
    public List<Rigidbody> ragdollRigidbody;

    private AttackalbeObjType _objType;

    public AttackalbeObjType ObjType
    {
        get { return _objType; }
        private set { _objType = value; }
    }

    public AttackalbeObjRagdoll()
    {
        ObjType = AttackalbeObjType.MONSTER_COMMON;
    }

    public override Vector3 GetPosition()
    {
        return _transform.position;
    }

    public override GameObject GetGameObject()
    {
        return _gameObject;
    }
    public override bool IsDead()
    {
        return false;
    }

    public virtual Vector3 HeadNamePosition
    {
        get
        {
            return this.transform.position;
        }
    }

    public void Start()
    {
        this._gameObject = this.gameObject;
        this._transform = _gameObject.transform;
        AttackalbeList.AddAttackable(this);
    }
    public void OnDestroy()
    {
        AttackalbeList.RemoveAttackable(this);
    }

    public override void TakeDamage(DamageParam param)
    {
        Vector3 dir = param.dir;
        HitBoxPos hitBox = param.hitBox;
        int weaponTypeId = param.weaponTypeId;
        AttackerType attackerType = param.attackerType;

        if (dir != Vector3.zero)
        {
            // With no hit box given, humanoids are struck in the head and all others in the body.
            if (hitBox == HitBoxPos.NONE) { hitBox = !isHumanoid ? HitBoxPos.Body : HitBoxPos.Head; }
            // The default scale of 200 applies when the weapon id is zero or negative, or when the
            // weapon type is not listed below.
            int forceMultiplier = 200;
            if (weaponTypeId > 0)
            {
                ItemType it = ItemTypeUtil.ParseItemType(weaponTypeId);
                if (it == ItemType.EQUIP_WEAPON_BOW) { forceMultiplier = 25; } //Bow
                else if (it == ItemType.EQUIP_WEAPON_SNOW_GUN) { forceMultiplier = 25; }
                else if (it == ItemType.EQUIP_WEAPON_UZI) { forceMultiplier = 30; }
                else if (it == ItemType.EQUIP_WEAPON_RPG) { forceMultiplier = 60; }
                else if (it == ItemType.EQUIP_WEAPON_SHOTGUN) { forceMultiplier = 100; }
                else if (it == ItemType.EQUIP_WEAPON_GUN) { forceMultiplier = 60; }
                else if (it == ItemType.EQUIP_WEAPON_RIFLE) { forceMultiplier = 60; }
                else { forceMultiplier = 200; }
            }


            // Only the first rigidbody whose HitBoxFlag matches is pushed; if none matches, no
            // force is applied.
            foreach (Rigidbody rigidbody in ragdollRigidbody)
            {
                HitBoxFlag hbf = rigidbody.GetComponent<HitBoxFlag>();
                if (hbf != null && hbf.Pos == hitBox)
                {
                    float numbs = 0.5f;
                    // Adding half a unit upward tilts the push, so a flat (1,0,0) becomes
                    // (1,0.5,0) before it is turned into the body's local axes, which
                    // AddRelativeForce expects.
                    dir += Vector3.up * numbs;
                    dir = rigidbody.transform.InverseTransformDirection(dir);

                    if (attackerType == AttackerType.PLAYER) { dir = -dir; }

                    Coroutine coroutine = StartCoroutine(AddRelForceAtFrame(dir * forceMultiplier, rigidbody));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same impulse once per frame until 0.3 seconds of game time pass, so the total
    /// push grows with frame rate, for example about 18 impulses at 60 frames per second.
    /// </summary>
    IEnumerator AddRelForceAtFrame(Vector3 dir, Rigidbody r)
    {
        float time = Time.time;
        while (Time.time - time < 0.3f)
        {
            r.AddRelativeForce(dir, ForceMode.Impulse);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Stores the caller's list as given, and TakeDamage searches that list.
    /// </summary>
    public void SetParam(bool isHumanoid, List<Rigidbody> ragdollRigidbody)
    {
        this.isHumanoid = isHumanoid;
        this.ragdollRigidbody = ragdollRigidbody;
    }
}
