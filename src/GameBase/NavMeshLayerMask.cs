using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// The nav mesh areas a level makes walkable, set on the level's config prefab.
    /// </summary>
    public class NavMeshLayerMask : MonoBehaviour
    {
        /// <summary>
        /// Indices of the walkable nav mesh areas.
        /// </summary>
        public int[] Areas;

        /// <summary>
        /// One bit per area: areas 0 and 3 give 0x9.
        /// </summary>
        public int GetMask()
        {
            int mask = 0;
            if (Areas != null)
            {
                foreach (int area in Areas)
                {
                    mask |= 1 << area;
                }
            }
            return mask;
        }
    }
}
