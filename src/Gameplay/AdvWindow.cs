using GameUpdate;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with AdvBhvr.
    /// </summary>
    public sealed class AdvWindow : BehaviourLocator<AdvWindow, UISystem.AdvBhvr>
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.AdvBhvr.GroupKey.OnJump, OnJump);
            GetBhvr().RegisterMessage(UISystem.AdvBhvr.GroupKey.OnQuit, CloseWindow);
        }

        /// <summary>Shows the first advert its position has loaded.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            AdvPosition._AdvItem item = GetBhvr().AdvData.GetAdvItem(0);
            if (item != null)
            {
                GetBhvr().mUITexture.mainTexture = item.Tex;
            }
        }

        /// <summary>Closes the advert and goes to the window it names.</summary>
        private void OnJump()
        {
            AdvPosition._AdvItem item = GetBhvr().AdvData.GetAdvItem(0);
            CloseWindow();
            if (item != null)
            {
                JumpWindowUtil.JumpToWindow((EJumpWindow)item.JumpEnum, (uint)item.JumpId);
            }
        }
    }
}
