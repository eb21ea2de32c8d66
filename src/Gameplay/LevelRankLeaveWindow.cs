using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.Network;
using Miss9;
using BaseData;
using UISystem;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with LevelRankLeaveMsgBhvr.
    /// </summary>
    public sealed class LevelRankLeaveWindow : BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>
    {
    }
}
