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
    /// The mercenary windows opened from the hall as UIManager.SwitchHall opens it, on a character
    /// holding one mercenary in the first team slot (the hall level's own load stops at
    /// AtlasSwitcher's hidden atlas types).
    /// </summary>
    public class ShopMercenaryTests : DataTest
    {
        static void Click(UIBehavior owner, object groupKey)
        {
            GameObject widget = new GameObject(groupKey.ToString());
            widget.transform.SetParent(owner.transform);
            widget.AddComponent<UIMessageTriger>().groupKey = (int)groupKey;
            widget.SendMessage("OnClick");
        }

        [Fact]
        public void TheHallOpensTheTeamAndTheStrengthWindowRefusesAStarUpShortOfPieces()
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); (BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar() == null || BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar().GetBhvr() == null) && watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                EngineLoop.Step();
            }
            CharacterDataHub hub = GameContext.SetCurrentCharacter(7);
            hub.UpdateLevel(30, 0);
            SPlayerInfoEquipNode node = new SPlayerInfoEquipNode();
            node.mULid = 480013;
            node.mEquipPos = (byte)EEquipPos.PetPos1;
            node.mPieceLeft = 5;
            SPlayerInfoEquip equips = new SPlayerInfoEquip();
            equips.mList = new List<SPlayerInfoEquipNode> { node };
            hub.GetEquips().UpdateData(equips, false);
            UIManager.SwitchHall();
            GameHallWindow hall = BehaviourLocator<GameHallWindow, GameHallBhvr>.GetTaskProgressBar();

            Click(hall.GetBhvr(), GameHallBhvr.GroupKey.OnClickMercenary);
            Mercenary team = BehaviourLocator<Mercenary, MercenaryBhvr>.GetTaskProgressBar();
            Assert.True(team.isActive);

            hall.jwn(0);
            MercenaryStrength strength = BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.GetTaskProgressBar();
            Assert.True(strength.isActive);
            Assert.Equal("5/20", strength.GetBhvr().StarProgres.text);
            Click(strength.GetBhvr(), MercenaryStrengthBhvr.GroupKey.OnStarUpClick);
            MercenaryStarUp starUp = BehaviourLocator<MercenaryStarUp, MercenaryStarUpBhvr>.GetTaskProgressBar();
            Assert.True(starUp.isActive);
            EquipItem mercenary = hub.GetOnEquipItemByPos(EEquipPos.PetPos1);
            Assert.False(GameContext<CharacterMacenaryData>.instance.StarUp(mercenary));
            Assert.False(GameContext<CharacterMacenaryData>.instance.LevelUp(mercenary));
        }
    }
}
