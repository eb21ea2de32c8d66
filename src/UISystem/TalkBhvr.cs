namespace UISystem
{
    /// <summary>
    /// The widgets of the TalkPanel window's prefab.
    /// </summary>
    public class TalkBhvr : UIBehavior
    {
        /// <summary>The talkers, one per StoryData.Pos (NPCTalkScript.EPos).</summary>
        public NPCTalkScript[] Talkers;
    }
}
