using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// 太空界面 左侧NPC头像介绍界面
    /// 左右居中
    /// 背景图片 BackGround
    /// NPC的头像 HeadImage
    /// </summary>
    public sealed class NpcIntroduce : BehaviourLocator<NpcIntroduce, UISystem.NpcIntroduceBhvr>
    {
        //NPC语音消失
        public int StepIndex = 0;

        //指定特定的音效播放速度
        private float playbackSpeed = 0.0f;

        /// <summary>The NPC introduced now.</summary>
        private int npcId;

        /// <summary>Opens the introduction of an NPC from its first step.</summary>
        public void ShowNpcIntroduce(int npcId)
        {
            this.npcId = npcId;
            StepIndex = 0;
            OpenWindow();
        }
    }
}
