/*
 * Stores one Material reference, oldMat, on its GameObject; it has no behavior of its own.
 */
using UnityEngine;

namespace GameBase
{
    sealed class OldMaterial : MonoBehaviour, ObNPMemberBase {
        public Material oldMat;
    }
}
