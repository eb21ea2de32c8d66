using System.Reflection;
using GameAI;
using GameBase;
using Gameplay;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Parts of the campaign level begun from the hall as LevelTests begins it, each run from the
    /// nearest point after the join's stop (the worn weapon, ItemWeapon.cs:842, key 82688).
    /// </summary>
    public class LevelPartsTests : ServerTest
    {
        [Fact]
        public void AMonstersDeathDropsItsPickupGroupAndThePlayerAtThePickupsCollectsThem()
        {
            GamePlay play = Begin("drop1", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            // The pickups DropMonitor loaded for the level (the placeholder Pickup_Ammo01).
            Assert.True(Until(() => ResKit.ObjCache.GetObj(PickupObj.PickupObjURLs[(int)PickupObj.PickupType.Ammo01]) != null));
            // Boss 10301 (drop_rate 100, pickup group 3: five ammo pickups), made and killed by the
            // player's hit.
            AIPawn boss = Bot(play, 10301);
            Hit(boss, player, 1e7f, 0f);
            System.Func<PickupObj[]> pickups = () => System.Array.FindAll(Object.FindObjectsOfType<PickupObj>(), p => p.gameObject.activeSelf);
            Assert.True(Until(() => pickups().Length == 5 && System.Array.TrueForAll(pickups(), p => p.CanPickedUp())));
            Assert.Equal(boss.Position + Vector3.up, pickups()[0].Position);
            // The start point: the scan Pawn.SlowUpdate makes, with the player where its walk
            // would take it (it falls through the level: its capsule's centre is the hidden
            // ConstantTable.nif(71327) heights up, PlayerPawnBase.cs:403).
            player.transform.position = boss.Position;
            PickupDropper.Instance.CheckCacheNeedPickUp(player, 0f);
            Assert.True(System.Array.TrueForAll(pickups(), p => !p.CanPickedUp()));
            Assert.True(Until(() => pickups().Length == 0));
        }

        static readonly MethodInfo s_CreateMercenaries = typeof(GamePlay).GetMethod("CreateMercenariesForOutland", BindingFlags.NonPublic | BindingFlags.Instance);

        [Fact]
        public void TheCharactersMercenaryJoinsBesideThePlayerOnHisSide()
        {
            // The start's mercenary worn as ShopMercenaryTests wears it, with a weapon (the start's
            // sniper rifle) and an armour in its slots, which no window fills.
            OpenHall("merc1", "merc1");
            CharacterDataHub hub = GameContext.GetInstance();
            Input("click GameHallBhvr/ChangeEquipBtnMsg", "click EquipChangeBhvr/OnClickPet1EquipRelace", "click ChooseEquipBhvr/OnItemClick 0");
            ChatRequester.WearEquip(hub.GetEquips().GetItem(130113).BagPos, EEquipPos.E_EquipPos_Pet01WMain);
            ChatRequester.WearEquip(hub.GetEquips().GetItem(220113).BagPos, EEquipPos.E_EquipPos_Pet01Armor);
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.PetPos1) != null && hub.GetOnEquipItemByPos(EEquipPos.E_EquipPos_Pet01Armor) != null));
            Restart();
            GamePlay play = Begin("merc1", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            // The start point: StartLevelLogic's second line, after the join's stop, in one of the
            // five outlands where it adds mercenaries (no campaign outland is one of them).
            play.OutlandInfo.SetOutlandID(Table.EnumOutland.IceFortress);
            Vector3 beside = player.Position + Vector3.left;
            s_CreateMercenaries.Invoke(play, null);
            AIMercenary mercenary = Object.FindObjectOfType<AIMercenary>();
            Assert.Same(mercenary, Shortcut.GetPlayerMercenary01());
            // The scene has no mercenary point, so it comes one unit left of the player.
            Assert.Equal(beside, mercenary.Position);
            Assert.Equal(ECampIndex.ECI_Team1, mercenary.Team);
            Assert.Equal("Warrior", mercenary.NickNameValue);
            // Its load binds its bones and layer, then stops at its weapon as the player's does.
            Assert.True(Until(() => mercenary.gameObject.layer == (int)EngineUtil.Layer.SelfTeammate));
        }
    }
}
