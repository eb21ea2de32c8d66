namespace Gameplay
{
    /// <summary>
    /// Window controller paired with GiftBagBhvr.
    /// </summary>
    public sealed class GiftBagWindow : BehaviourLocator<GiftBagWindow, GiftBagBhvr>
    {


        /// <summary>Opens the sign-in box window for the box given after needDays days.</summary>
        public void ShowSignInBox(ItemPropGift.SignInBoxData boxData, int needDays)
        {
            UISystem.UITools.FillLabel(GetBhvr().NeedDay, needDays);
            OpenWindow();
        }
    }
}
