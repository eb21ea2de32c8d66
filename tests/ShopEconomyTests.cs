using System;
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
    /// The shop and economy windows, opened as the hall opens them on a character made current as
    /// the server's enter-game makes it (the hall level itself stops at AtlasSwitcher's hidden atlas types).
    /// </summary>
    public class ShopEconomyTests : DataTest
    {
        static CharacterDataHub BootToCharacter()
        {
            Program.RegisterScenes();
            SceneManager.LoadScene(Program.BootScene);
            for (Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < 20; Thread.Sleep(1))
            {
                LoginWindow login = BehaviourLocator<LoginWindow, LoginBhvr>.GetTaskProgressBar();
                if (login != null && login.isActive) break;
                EngineLoop.Step();
            }
            // UIManager.Init runs once a process (a second one throws before Loading attaches the
            // scene's behaviours), so a later boot's behaviours are attached here as Loading.StartGame does.
            if (BehaviourLocator<DefrayPanel, DefrayBhvr>.GetTaskProgressBar().GetBhvr() == null)
            {
                GameBase.Loading loading = UnityEngine.Object.FindObjectOfType<GameBase.Loading>();
                UIManager.InitBehaviorsByScene(loading.GameUIRoot2D, loading.GameUIRoot3D);
            }
            GameContext.ClearCharacters();
            return GameContext.SetCurrentCharacter(7);
        }

        static void Click(string path, int param)
        {
            UIMessageTriger triger = GameObject.Find(path).GetComponent<UIMessageTriger>();
            triger.paramType = UIMessageTriger.ParamType.Int;
            triger.param = param;
            triger.gameObject.SendMessage("OnClick");
        }

        [Fact]
        public void MoneyShortOpensTheRechargeWhoseBuyEndsUnpaidAndDayShopAnswersSetTheRefreshCount()
        {
            CharacterDataHub hub = BootToCharacter();
            Assert.True(hub.IsMonyShort(100));
            Assert.True(BehaviourLocator<DefrayPanel, DefrayBhvr>.GetTaskProgressBar().isActive);
            Assert.Equal(PurchaseController.BuyMoneyType.BuyMoney, hub.GetPurchase().MoneyType);

            Click("DefrayBhvr/OnClickBuyBtn", 0);
            Assert.Equal(PurchaseController.BuyMoneyType.Null, hub.GetPurchase().MoneyType);

            // The windows keep their behaviours for the process, so the day shop's answers are
            // checked on this boot too: a refresh sets the count, a refusal leaves it.
            ChatRequester.OnDayShopRefresh(new PlayerUsePacket { Time = 2, Kind = (ushort)EErrorCode.E_ECode_Succeed });
            Assert.Equal(2, ChatRequester.DayShopRefreshCount);

            ChatRequester.OnDayShopRefresh(new PlayerUsePacket { Time = 3, Kind = (ushort)EErrorCode.E_ECode_State_Err });
            Assert.Equal(2, ChatRequester.DayShopRefreshCount);
        }
    }
}
