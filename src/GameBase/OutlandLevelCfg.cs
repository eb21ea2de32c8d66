using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// Component of a level's config prefab (the outland asset): walkable areas, pickup and drop
    /// rules, the level's sounds and its scripted camera animations.
    /// </summary>
    public class OutlandLevelCfg : MonoBehaviour
    {
        public NavMeshLayerMask NavMeshLayerMask;
        public bool AutoPickup;
        public bool CanDrop;
        public AudioClip[] LevelAudios;

        /// <summary>
        /// The animation that moves the scene camera, and its clips by index.
        /// </summary>
        public Animation CameraAnim;
        public string[] CameraAnimNames;
    }
}
