/*
 * Sets up a networked player pawn once its data arrives and handles its weapon switching.
 * RespondStaticData reads the pawn's static data in a fixed order into PropertyStatic and then
 * loads it. OnPawnInit picks a skin by camp and passes it to pawnModel.UpdateSkin along with two
 * callbacks. When the body shape is ready, InitBpdySharp copies the weapon sockets, attaches
 * PlayerAnim, sets the view mode and marks the appearance ready; when the skin is ready, dealSkin
 * sets visibility. SwitchWeapon picks the next weapon by SelectSequence and sends the change, and
 * ChangeWeapon reloads animations before the base class swaps weapons.
 */
using UnityEngine;
using System.Collections.Generic;
using NetGame.PlayerApp;
using NetGame.Weapon;

namespace NetGame.Player
{
    //玩家对象类，绑定到玩家对象，对应外设输入
    public partial class NetPlayerPawn : NetPlayerPawnBase
    {
        /// <summary>
        /// Both holders are created here so RespondStaticData can write into their fields with out
        /// parameters straight away.
        /// </summary>
        public NetPlayerPawn()
        {
            PropertyStatic = new ShareCode.AC.CharPropertyStatic();
            PropertyDyn = new Gameplay.StateHolder();
        }

        //玩家对象名字
        public static string sPrefabName = "com.mec.game.NetGame/Prefabs/MainPlayer.prefab";

        //骨骼创建成功
        void InitBpdySharp(AnimEventHandler inEventHdlr)
        {
            // The sockets are copied by index up to weaponBoneArray.Length, so GetPartSockets must
            // return at least that many entries.
            for (int i = 0; i < weaponBoneArray.Length; ++i)
                weaponBoneArray[i] = pawnModel.GetPartSockets()[i];

            playerAnim = pawnModel.gameObject.AddComponent<NetGame.PlayerApp.PlayerAnim>();
            playerAnim.InitForPlayer(pawnModel);

            // FirstView is false only when behind view is on and this pawn is the main character,
            // so any pawn that is not the main character gets true.
            FirstView = NetPlayerCmd.Instance.IsBehindView && IsMainChar ? false : true;

            inEventHdlr.PlayerSoundGroupId = PropertyStatic.SoundGroupId;
            inEventHdlr.PlayerEffectGroupId = PropertyStatic.EffectGroupId;

            SetAppearanceReady();
        }

        //换装备成功
        void dealSkin()
        {
            // The model is shown only when the pawn is alive and not in first view.
            ShowObj(IsDead() || FirstView == true ? false : true);
        }

        //远程玩家模型同步
        public override void OnSerializeOwner(Util.RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeOwner(serializer, state);
        }

        //远程玩家模型同步
        public override void OnSerializeProxy(Util.RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeProxy(serializer, state);
        }

        //单机需要客户端主动获取静态数据
        public override void BeginTranserStaticData()
        {
            RequestStaticData(0);
        }

        //返回静态数据
        public override void RespondStaticData(uint index, Util.RPCStreamParser parser, bool isOwnerReq)
        {
            RequestStaticData(0);
            // Each Out call takes the next value from the stream, so this order must match the
            // order the sender wrote them in.
            parser.Out(out TeamIndex);
            parser.Out(out PropertyStatic.Cid);
            Cid = PropertyStatic.Cid;
            parser.Out(out PropertyStatic.CharLevel);

            parser.Out(out PropertyStatic.ArmorBaseId.ItemTypeId);
            parser.Out(out PropertyStatic.ArmorBaseId.ItemLevel);
            parser.Out(out PropertyStatic.ArmorBaseId.StarLevel);
            parser.Out(out PropertyStatic.ArmorBaseId.ExtraLevel);

            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel0);
            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel1);
            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel2);
            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel3);
            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel4);
            parser.Out(out PropertyStatic.ArmorBaseId.HoleLevel.HoleLevel5);

            parser.Out(out PropertyStatic.AppearanceTypeId);
            parser.Out(out PropertyStatic.HelmetTypeId);
            parser.Out(out PropertyStatic.CuirassTypeId);
            parser.Out(out PropertyStatic.NickName, 0);

            parser.Out(out PropertyStatic.HeadTypeId);
            parser.Out(out PropertyStatic.FrameTypeId);

            // Prop slot data is read only for the owner's request, four values per slot, with the
            // slot count taken from propItems.Props.Length.
            if (isOwnerReq)
            {
                for (int index1 = 0; index1 < propItems.Props.Length; ++ index1)
                {
                    int propType, value;
                    float fMaxCD, fCurCD;
                    parser.Out(out propType).Out(out value).Out(out fMaxCD).Out(out fCurCD);
                    propItems.Props[index1].Init(propType, value);
                    propItems.Props[index1].MaxCD = fMaxCD;
                    propItems.Props[index1].CurCD = fCurCD;

                    // The prop UI is refreshed only if its view has already been set up.
                    if (Gameplay.BehaviourLocator<Gameplay.PvpPropView, UISystem.PVPPropBhvr>.GetInstance().IsInited())
                        Gameplay.BehaviourLocator<Gameplay.PvpPropView, UISystem.PVPPropBhvr>.GetInstance().RefreshProp(0);
                }
            }

            // The loader runs only after every field has been read, and the pawn is registered
            // with the statistics only while a NetGamePlay instance exists.
            NetGame.Data.CharPropertyStaticLoader.LoadStaticData(PropertyStatic);
            if (GamePlay.NetGamePlay.Instance != null)
                GamePlay.NetGameStatistic.Instance.AddCharPropertyStatic(PropertyStatic.Cid, PropertyStatic);
        }

        //装备静态数据加载成功
        protected override void OnPawnInit()
        {
            base.OnPawnInit();

            // Seeding with TeamIndex makes this random sequence repeatable for the same team
            // index.
            randomSource = new System.Random(TeamIndex);

            PlayerAppParam param = new PlayerAppParam();
            param.RootTrans = this.gameObject.transform;
            param.BodyShapeId = PropertyStatic.BodyShapeId;
            param.DealBodyShapeReadyFunc = InitBpdySharp;
            if (GameLevel.GamePlay != null)
            {
                // A pawn in the main camp gets SkinId1 and any other gets SkinId2; if there is no
                // GamePlay, SkinId1 is used.
                if (GameLevel.GamePlay.MainCamp == Camp)
                    param.SkinId = PropertyStatic.SkinId1;
                else
                    param.SkinId = PropertyStatic.SkinId2;
            }
            else
            {
                UnityEngine.Debug.LogError("");
                param.SkinId = PropertyStatic.SkinId1;
            }
            param.DealSkinReadyFunc = dealSkin;
            param.NetOwner = this;
            pawnModel.UpdateSkin(param);
        }

        //切换武器
        public override void ChangeWeapon(NetWeaponBase newWeapon)
        {
            // Dead pawns and a request for the weapon already held are ignored, so nothing is
            // reloaded or sent.
            if (IsDead())
                return;

            if (newWeapon == this.Weapon)
                return;

            // The animation reload runs before the base switch so that the callback receives the
            // outgoing weapon as oldWeapon.
            ReloadWeaponAnim(newWeapon, this.Weapon);

            base.ChangeWeapon(newWeapon);

            RefreshWeapVisibility();
        }

        //换装备
        protected void ReloadWeaponAnim(NetWeaponBase newWeapon, NetWeaponBase oldWeapon)
        {
            if(IsDead())
                return;

            // The callback runs once the animation asset for the new weapon's ItemTypeId is
            // loaded, and it hides the old weapon's third-person attachment only if the old weapon
            // is a NetWeapon.
            playerAnim.ReloadAnimAsset(newWeapon.PropertyStatic.WeaponBaseId.ItemTypeId, (anim) =>
                {
                    if (oldWeapon != newWeapon)
                    {
                        NetWeapon weap = oldWeapon as NetWeapon;
                        if (weap != null)
                            weap.ShowThirdAttachment(false);
                    }
                });
        }

        public override void OnDead()
        {
            base.OnDead();
        }
      
        /// <summary>
        /// 切换武器
        /// </summary>
        /// <param name="excludeUsing">排除正在使用的武器</param>
        public void SwitchWeapon(bool excludeUsing)
        {
            // Nothing is sent when no selectable weapon is left.
            NetWeapon wpToChange = GetWeaponToChange(excludeUsing);
            if(wpToChange != null)
                SendChangeWeapon(wpToChange);
        }

        /// <summary>
        /// The carried weapon the selection UI lists first, leaving out the weapon in hand when
        /// excludeUsing is set.
        /// </summary>
        NetWeapon GetWeaponToChange(bool excludeUsing)
        {
            List<NetWeapon> candidates = new List<NetWeapon>();
            foreach (NetWeapon weapon in CarryWeapons)
            {
                // A weapon is a candidate if the UI can select it, and the one in hand is skipped
                // only when excludeUsing is set.
                if (weapon.IsUISelectable && !(excludeUsing && weapon == this.Weapon))
                    candidates.Add(weapon);
            }
            return GetWeaponToChange(candidates);
        }

        /// <summary>
        /// 获取需要切换到的武器
        /// </summary>
        /// <returns>The weapon to change.</returns>
        /// <param name="listWeapons">Candidate weapons.</param>
        NetWeapon GetWeaponToChange (List<NetWeapon> listWeapons)
        {
            List<NetWeapon> newWeapons = listWeapons;
            // The comparison subtracts SelectSequence values, so the list is sorted in ascending
            // order. With sequences 3, 1 and 2, the weapon with 1 is returned. The sort reorders
            // the list the caller passed in.
            newWeapons.Sort((a, b) => { return a.SelectSequence - b.SelectSequence; });
            if(newWeapons.Count > 0)
                return newWeapons[0];

            // An empty candidate list returns null.
            return null;
        }
    }
}
