/*
 * Builds bare windows from game objects to test the UI base behaviour. A message-trigger widget's
 * click reaches only the handlers registered for its group key, chosen by its parameter type. Init
 * offsets child panel depths by the window's depth and hides the window.
 */
using System.Collections.Generic;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WindowBehaviourTests : EngineTest
    {
        enum Group { Close = 1, Buy = 2 }

        /// <summary>
        /// Creates a child widget under the window, with a trigger that carries the group as an
        /// integer key along with a parameter type and value.
        /// </summary>
        static UIMessageTriger Widget(UIBehavior owner, Group group, UIMessageTriger.ParamType paramType, int param)
        {
            GameObject widget = new GameObject(group.ToString());
            widget.transform.SetParent(owner.transform);
            UIMessageTriger triger = widget.AddComponent<UIMessageTriger>();
            triger.groupKey = (int)group;
            triger.paramType = paramType;
            triger.param = param;
            return triger;
        }

        [Fact]
        public void AWidgetsClickReachesOnlyTheHandlersOfItsGroupWithItsParam()
        {
            UIBehavior window = new GameObject("window").AddComponent<UIBehavior>();
            List<string> heard = new List<string>();
            window.RegisterMessage(Group.Close, () => heard.Add("close"));
            window.RegisterMessage(Group.Buy, () => heard.Add("buy"));
            // The Buy group has both a parameterless handler and an int handler, and an Int-typed
            // click reaches only the int one, with the value 5.
            window.RegisterMessageOneMessage(Group.Buy, count => heard.Add("buy " + count));

            Widget(window, Group.Close, UIMessageTriger.ParamType.None, 0).gameObject.SendMessage("OnClick");
            Assert.Equal(new[] { "close" }, heard);

            heard.Clear();
            Widget(window, Group.Buy, UIMessageTriger.ParamType.Int, 5).gameObject.SendMessage("OnClick");
            Assert.Equal(new[] { "buy 5" }, heard);
        }

        [Fact]
        public void InitRaisesThePanelsByTheWindowDepthAndHidesTheWindow()
        {
            UIBehavior window = new GameObject("window").AddComponent<UIBehavior>();
            window.Depth = 3;
            GameObject child = new GameObject("panel");
            child.transform.SetParent(window.transform);
            UIPanel panel = child.AddComponent<UIPanel>();
            panel.depth = 5;

            window.Init();
            // A window depth of 3 and a panel depth of 5 give 3005, the window depth times 1000
            // plus the panel's own depth.
            Assert.Equal(3005, panel.depth);
            Assert.False(window.gameObject.activeSelf);
        }
    }
}
