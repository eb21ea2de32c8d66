/*
 * Takes one mercenary through the team, info and strength windows with scripted clicks. It is worn
 * in pet slot 1 from the change window, then moved to slot 2 through the choose window that
 * mercenary info opens. It then levels up once and raises two components, and a star-up is refused
 * with a message box. Each step is checked on the hub's worn items, the item's levels and the
 * coins spent.
 */
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mercenary windows opened from the hall as UIManager.SwitchHall opens it, on a new
    /// character of the server stand-in whose template's start holds a mercenary (48001), two
    /// mercenary EXP cards (36011) and 1000 coins.
    /// </summary>
    public class ShopMercenaryTests : ServerTest
    {
        /// <summary>
        /// The mercenary's ulid is its template id times ten plus three.
        /// </summary>
        const uint MercenaryUlid = 48001 * 10 + 3;

        [Fact]
        public void AMercenaryJoinsTheTeamAndItsChoiceMovesItToTheSlotWhoseInfoShowsItAndItsLevelUpWithACardItsLowestComponentsAndAStarRefusedBelowItsLevel()
        {
            OpenHall("ann", "Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            Input("click GameHallBhvr/ChangeEquipBtnMsg", "click EquipChangeBhvr/OnClickPet1EquipRelace", "click ChooseEquipBhvr/OnItemClick 0");
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.PetPos1) != null));
            EquipItem mercenary = hub.GetOnEquipItemByPos(EEquipPos.PetPos1);
            Assert.Equal(MercenaryUlid, mercenary.Ulid);

            // Position 1 in the mercenary window is the second slot, so the choose window opens
            // for PetPos2.
            Input("click GameHallBhvr/OnClickMercenary", "click MercenaryBhvr/OnMercenaryPosClick 1", "click MercenaryInfoBhvr/OnChangeMercenaryClick");
            MercenaryInfoBhvr info = BehaviourLocator<MercenaryInfo2, MercenaryInfoBhvr>.GetInstance().GetBhvr();
            // While the choose window is open, the info panel's mercenary view is hidden, and it
            // shows again once the choice is made.
            Assert.True(Open<MercenaryChoose>() && !info.MercenaryInfo.gameObject.activeSelf);
            Assert.Equal(EEquipPos.PetPos2, BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>.GetInstance().EquipPos);
            Input("click MercenaryChooseItem(Clone)0/CheckBox", "click MercenaryChooseBhvr/OnItemClick");
            Assert.True(Until(() => hub.GetOnEquipItemByPos(EEquipPos.PetPos2) == mercenary && info.MercenaryInfo.gameObject.activeSelf));
            // The item returned for PetPos2 is the one that was worn in PetPos1, so slot 1 ends up
            // empty.
            Assert.Null(hub.GetOnEquipItemByPos(EEquipPos.PetPos1));
            Input("click MercenaryInfoBhvr/OnEnhanceMercenaryClick");
            Input("click MercenaryStrengthBhvr/OnLevelUpClick");
            Assert.True(Until(() => mercenary.GetLv() == 1 && Open<MercenaryLevelUp>()));
            Input("click MercenaryStrengthBhvr/OnCompUpClick");
            Assert.True(Until(() => mercenary.GetComponentLevel(1) == 1));
            Input("click MercenaryStrengthBhvr/OnCompUpClick");
            Assert.True(Until(() => mercenary.GetComponentLevel(2) == 1));
            // The level-up and the two component raises cost 120 coins each, so 1000 − 360 = 640
            // coins remain.
            Assert.Equal(1000u - 120u - 120u - 120u, hub.GetCoin(ECoinFamily.E_CoinFamily_Coin));

            Input("click MercenaryStrengthBhvr/OnStarUpClick", "click MercenaryStarUpBhvr/OnStarUpClick");
            // The star-up is refused through a notify box, and the mercenary keeps its ulid.
            Assert.True(Open<NotifyMessageBox>());
            Assert.Equal(MercenaryUlid, mercenary.Ulid);
        }
    }
}
