using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Gameplay;
using UISystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The equipment windows opened from the hall as UIManager.SwitchHall opens it, on a character
    /// holding a worn weapon (12011) and three material cards (31011, family 1) of the tables.
    /// </summary>
    public class ShopEquipmentTests : DataTest
    {
        const uint WeaponUlid = 12011 * 10 + 3;
        const uint CardUlid = 31011 * 10 + 3;

        static GameHallWindow OpenHall()
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); (BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar() == null || BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar().GetBhvr() == null) && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            CharacterDataHub hub = GameContext.SetCurrentCharacter(7);
            hub.PlayerData.Level = 10;
            hub.GetEquips().UpdateData(Equips(WeaponUlid), false);
            SPlayerInfoItem items = new SPlayerInfoItem();
            items.mList = new List<SPlayerItemNode> { new SPlayerItemNode { mULid = CardUlid, mCount = 3 } };
            hub.GetEquips().UpdateData(items, false);
            UIManager.SwitchHall();
            return BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar();
        }

        static SPlayerInfoEquip Equips(uint weaponUlid)
        {
            SPlayerInfoEquip equips = new SPlayerInfoEquip();
            equips.mList = new List<SPlayerInfoEquipNode> { new SPlayerInfoEquipNode { mULid = weaponUlid, mEquipPos = (byte)EEquipPos.EEP_WEAPON } };
            return equips;
        }

        static void Click(UIBehavior owner, object groupKey)
        {
            GameObject widget = new GameObject(groupKey.ToString());
            widget.transform.SetParent(owner.transform);
            widget.AddComponent<UIMessageTriger>().groupKey = (int)groupKey;
            widget.SendMessage("OnClick");
        }

        [Fact]
        public void TheHallOpensTheLevelUpOfTheMainWeaponWhichRefusesNoCardAndCountsTheCardsPicked()
        {
            GameHallWindow hall = OpenHall();
            Click(hall.GetBhvr(), GameHallBhvr.GroupKey.EquipLevelUp);
            EquipEnhanceWindow enhance = BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetTaskProgressBar();
            Assert.True(enhance.isActive);
            Assert.Equal(WeaponUlid, enhance.CurrItem.Ulid);

            Click(enhance.GetBhvr(), EquipEnhanceBhvr.GroupKey.OnLevelUpButton);
            EquipLevelUpWindow levelUp = BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>.GetTaskProgressBar();
            Assert.True(levelUp.isActive);
            NotifyMessageBox notify = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar();
            Click(levelUp.GetBhvr(), EquipLevelUpBhvr.GroupKey.LevelUp);
            Assert.True(notify.isActive);

            Click(levelUp.GetBhvr(), EquipLevelUpBhvr.GroupKey.AddExpCardClick2);
            Assert.Equal("1 / 3", levelUp.GetBhvr().CardLeftNumber2.text);
            Click(levelUp.GetBhvr(), EquipLevelUpBhvr.GroupKey.SubExpCardClick2);
            Assert.Equal("3", levelUp.GetBhvr().CardLeftNumber2.text);
        }

        [Fact]
        public void AStarUpGivesTheWeaponANewUlidAndTheOldOneLeavesTheStore()
        {
            OpenHall();
            EquipStore store = GameContext.GetInstance().GetEquips();
            store.UpdateData(Equips(12011 * 10 + 6), false);
            Assert.Null(store.GetItem(WeaponUlid));
            Assert.Equal(2u, store.GetItemByPos(EEquipPos.EEP_WEAPON).Star);
            Assert.NotNull(store.GetItem(CardUlid));
        }
    }
}
