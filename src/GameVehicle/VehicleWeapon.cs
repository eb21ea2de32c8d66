/*
 * Sets up a vehicle-mounted weapon from item ids and fire-mode component types, then drives a
 * first-person attachment view that is created only when needed. LoadConfig adds fire-mode
 * components to this GameObject, generates the weapon items, loads ammo and the bullet effect, and
 * enables firing. RefreshVisibility creates the attachment and shows or hides it. PlayFire,
 * PlayIdle and OnAnimEnd pass animation to the attachment only in first-person view, and OnDestroy
 * removes it. Update ticks the weapon only while the owner pawn is a vehicle.
 */
namespace GameVehicle
{
    using Gameplay;
    using GameBase;
    using System;
    using UnityEngine;

    public class VehicleWeapon : WeaponBase
    {
        protected WeaponAttachment AttachmentView;
        /// <summary>
        /// Holds a copy of the item ids passed to LoadConfig, filled slot by slot in its loop.
        /// </summary>
        private int[] id = new int[ConstantTable.ayn(0x12ff7)];
        private GameObject root;
        private EffectBox bulletEffect;

        public VehicleWeapon()
        {
        }

        /// <summary>
        /// Both arrays are indexed by the same slots as FireModeList, so itemUniqueId needs at
        /// least as many entries as the copy loop reaches.
        /// </summary>
        public void LoadConfig(int[] itemUniqueId, Type[] modeType)
        {
            this.FireModeList[ConstantTable.ayn(0x12f6f)] = (ClockSource)base.gameObject.AddComponent(modeType[ConstantTable.ayn(0x12f73)]);
            // ItemData comes from the first generated item only. The second item goes to its fire
            // mode's Init and is not stored on the weapon.
            this.ItemData = ItemGenerator.GenerateOneWeapon<ItemWeapon>(itemUniqueId[ConstantTable.ayn(0x12f77)], ConstantTable.ayn(0x12f7b), (ItemOwnerType)ConstantTable.ayn(0x12f7f), (uint)ConstantTable.ayn(0x12f83));
            this.FireModeList[ConstantTable.ayn(0x12f87)].Init(this, ConstantTable.ayn(0x12f8b), this.ItemData);
            // A null entry in modeType means there is no second fire mode. Its slot is cleared, so
            // the loop below and OnAnimEnd skip it.
            if (modeType[ConstantTable.ayn(0x12f8f)] != null)
            {
                this.FireModeList[ConstantTable.ayn(0x12f93)] = (ClockSource)base.gameObject.AddComponent(modeType[ConstantTable.ayn(0x12f97)]);
                ItemWeapon secondItem = ItemGenerator.GenerateOneWeapon<ItemWeapon>(itemUniqueId[ConstantTable.ayn(0x12f9b)], ConstantTable.ayn(0x12f9f), (ItemOwnerType)ConstantTable.ayn(0x12fa3), (uint)ConstantTable.ayn(0x12fa7));
                this.FireModeList[ConstantTable.ayn(0x12fab)].Init(this, ConstantTable.ayn(0x12faf), secondItem);
            }
            else
            {
                this.FireModeList[ConstantTable.ayn(0x12fb3)] = null;
            }
            for (int i = ConstantTable.ayn(0x12fb7); i < ConstantTable.ayn(0x12fbf); i += ConstantTable.ayn(0x12fbb))
            {
                this.id[i] = itemUniqueId[i];
                if (this.FireModeList[i] != null)
                {
                    this.FireModeList[i].PreApplyConfig();
                }
            }
            // The full magazine goes into PrimaryAmmo, and then CurBulletCount is reduced by the
            // value PrimaryAmmo reports. With a capacity of 30, if PrimaryAmmo reports the 30 it
            // was created with, CurBulletCount ends at 0.
            this.DynProperty.CurBulletCount = this.ItemWeapon.CartridgeCapacity;
            this.PrimaryAmmo = SecureInt.Create(this.DynProperty.CurBulletCount);
            this.DynProperty.CurBulletCount -= SecureInt.GetValue(this.PrimaryAmmo);
            this.IsHideCrossHair = ConstantTable.ayn(0x12fc3) != 0;
            // The effect is looked up by the type id of ItemData, so it follows the first fire
            // mode's item.
            this.BulletEffect = EffectDatabase.GetWeaponEffect(this.ItemData.ItemTypeId, (EffectType)(byte)ConstantTable.ayn(0x12fc7), (TextureType)ConstantTable.ayn(0x12fcb));
            this.IsEnableFire = true;
        }

        /// <summary>
        /// Does nothing if an attachment already exists, so repeated calls create only one.
        /// </summary>
        private void CreateAttach()
        {
            if (this.AttachmentView == null)
            {
                GameObject target = new GameObject();
                target.name = StringTable.ays(0xd955) + base.name;
                // Keeping the attachment across scene loads means it does not die with this
                // weapon, and OnDestroy has to destroy it explicitly.
                UnityEngine.Object.DontDestroyOnLoad(target);
                this.AttachmentView = target.AddComponent<WeaponAttachment1st>();
                this.AttachmentView.Init(this, this.ItemWeapon);
            }
        }

        public override void OnAnimEnd(string anim)
        {
            // AttachmentView may not exist yet, so a missing attachment skips the animation update.
            if (this.IsFirstPersonView() && (this.AttachmentView != null) && this.AttachmentView.IsVisible)
            {
                // The fire animation is replayed only when the mode exists, has a looping fire
                // animation above the threshold, and both reload checks pass. Any other case falls
                // back to idle.
                if (((this.FireModeList[ConstantTable.ayn(0x12fcf)] != null) && (this.FireModeList[ConstantTable.ayn(0x12fd3)].LoopFiringAni > ConstantTable.ayn(0x12fd7))) && (this.FireModeList[ConstantTable.ayn(0x12fdb)].IsContinuousReload() && this.FireModeList[ConstantTable.ayn(0x12fdf)].IsInfiniteForceReload()))
                {
                    this.PlayFire(this.FireModeList[ConstantTable.ayn(0x12fe3)].LoopFiringAni > ConstantTable.ayn(0x12fe7), ConstantTable.ayn(0x12feb));
                }
                else
                {
                    this.PlayIdle();
                }
            }
        }

        public void OnDestroy()
        {
            if (this.AttachmentView != null)
            {
                // Destroys the separate attachment GameObject. Clearing the reference makes later
                // null checks skip the view.
                UnityEngine.Object.Destroy(this.AttachmentView.gameObject);
                this.AttachmentView = null;
            }
        }

        public void PlayIdle()
        {
            if ((this.AttachmentView != null) && this.IsFirstPersonView())
            {
                this.AttachmentView.PlayIdle();
            }
        }

        public override void PlayFire(bool isLoop, int mode)
        {
            // The base animation runs in every view, but the attachment only animates in first
            // person.
            base.PlayFire(isLoop, mode);
            if ((this.AttachmentView != null) && this.IsFirstPersonView())
            {
                this.AttachmentView.PlayFire(isLoop);
            }
        }

        public override void RefreshVisibility()
        {
            bool flag = ConstantTable.ayn(0x12fef) != 0;
            // The default flag is replaced when the owner is missing or alive and the view is
            // first person.
            if (((this.OwnerPawn == null) || !this.OwnerPawn.Dead) && this.IsFirstPersonView())
            {
                flag = ConstantTable.ayn(0x12ff3) != 0;
            }
            // When the flag is false and there is no attachment, this block is entered but nothing
            // is created or changed.
            if ((this.AttachmentView == null) || (this.AttachmentView.IsVisible != flag))
            {
                if (flag && (this.AttachmentView == null))
                {
                    this.CreateAttach();
                }
                if (this.AttachmentView != null)
                {
                    this.AttachmentView.SetVisible(flag);
                }
            }
        }

        public void Update()
        {
            // A null owner, or one that is not a VehicleBase, skips the tick.
            VehicleBase vehicle = this.OwnerPawn as VehicleBase;
            if (vehicle != null)
            {
                this.WeaponTick();
            }
        }

        public EffectBox BulletEffect
        {
            get
            {
                return this.bulletEffect;
            }
            set
            {
                this.bulletEffect = value;
            }
        }
    }
}
