using Gameplay;

namespace GameAI
{
    /// <summary>
    /// What every boss does alike: when a boss dies, the boss health bar is closed.
    /// </summary>
    public class BossCommon
    {
        public void OnDead()
        {
            BossHpPanel panel = BehaviourLocator<BossHpPanel, UISystem.BossHpBhvr>.GetInstance();
            if (panel != null)
            {
                panel.CloseWindow();
            }
        }
    }
}
