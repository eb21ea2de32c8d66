/*
 * Component on a ragdoll root that keeps its own PlayerSkin, bound to the copied body and then
 * given fresh copies of the live parts.
 */
using UnityEngine;

namespace NetGame.PlayerApp
{
    public class RagdollSkin : MonoBehaviour, ObNPMemberBase
    {
        public PlayerSkin skin = new PlayerSkin();

        public void InitBodyShape(GameObject bodyShape)
        {
            skin.InitByBodyShape(bodyShape);
        }

        public void InitMesh(GameObject[] meshT)
        {
            skin.InitByMeshT(meshT);
        }
    }
}
