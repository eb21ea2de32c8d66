/*
 * Holds a CG screen's operation button, the CGyan transform, six numbered position transforms and
 * a hide time defaulting to 3, with a single hide action.
 */
using UnityEngine;

namespace UISystem
{
    /// <summary>
    ///     CG动画界面
    /// </summary>
    public class CGBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Hide
        }

        public UIButton OperBtn;

        public Transform CGyan;

        public Transform pos1;
        public Transform pos2;
        public Transform pos3;
        public Transform pos4;
        public Transform pos5;
        public Transform pos6;

        public float HideTime = 3f;
    }
}
