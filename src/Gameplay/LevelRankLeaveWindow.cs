using UnityEngine;
using BaseData;
using UISystem;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with LevelRankLeaveMsgBhvr.
    /// </summary>
    public sealed class LevelRankLeaveWindow : BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>
    {
    }
}
