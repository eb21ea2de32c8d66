using Gameplay;
using UISystem;

/// <summary>
/// The newbie tutorial: counts the steps posted to it and shows its mask window while it runs.
/// It is finished once the player's NewbieGuide info tag is set (or no character has entered).
/// </summary>
public class NewbieGuide
{
    /// <summary>
    /// Events that game code posts to move the tutorial on.
    /// </summary>
    public enum GuideEvent
    {
        TRIGGER_EQUIP_ENHANCE_APPLY_CARD
    }

    private static NewbieGuide mInstance;

    public static NewbieGuide Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NewbieGuide();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// The number of steps posted so far.
    /// </summary>
    public int CurStep { get; private set; }

    /// <summary>
    /// Whether a first step has been posted.
    /// </summary>
    public bool IsGuideStart
    {
        get { return CurStep > 0; }
    }

    public bool IsFinish
    {
        get
        {
            CharacterDataHub hub = GameContext.GetInstance();
            return hub == null || hub.GetTagState(EPlayerInfoTag.NewbieGuide) != 0;
        }
    }

    /// <summary>
    /// Moves the tutorial to its next step, named by the poster.
    /// </summary>
    public void PostNextStep(string step)
    {
        if (IsFinish)
        {
            return;
        }
        CurStep++;
        ShowGuide();
    }

    public void PostNextStep(GuideEvent guideEvent)
    {
        PostNextStep(guideEvent.ToString());
    }

    /// <summary>
    /// Shows the guide mask.
    /// </summary>
    public void ShowGuide()
    {
        BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>.GetInstance().OpenWindow();
    }

    /// <summary>
    /// Hides the guide mask until ShowGuide.
    /// </summary>
    public void DisableGuide()
    {
        BehaviourLocator<GuideMaskWindow, GuideMaskBhvr>.GetInstance().CloseWindow();
    }
}
