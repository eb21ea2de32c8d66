/*
 * Holds the result of a ragdoll copy: its root object and the rigidbodies found under it, for the
 * caller to drive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public sealed class RagdollData : ObClassBase
    {
        public GameObject RagdollObj { get { return ragdollObj; } set { ragdollObj = value; } }
        public List<Rigidbody> RigibodyList { get { return rigidbodyList; } set { rigidbodyList = value; } }

        private GameObject ragdollObj;
        private List<Rigidbody> rigidbodyList;
    }
}
