/*
 * Declares only a hide action and the label that shows the message text.
 */
namespace UISystem
{
    /// <summary>
    ///     航空母舰提示
    /// </summary>
    public class AirShipAttackMessageBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtn
        }

        public UILabel MessageText;
    }
}
