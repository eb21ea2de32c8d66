/*
 * Unity component that forwards a body mesh or a mesh array to its own PawnApp for setup.
 */
using GameBase;
using UnityEngine;

public class RagdollApp : MonoBehaviour ,ObNPMemberBase
{
    public GameBase.PawnApp app = new GameBase.PawnApp();

    public void InitBody(GameObject mesh)
    {
        app.Init(mesh, false);
    }

    public void InitMesh(GameObject[] meshT)
    {
        app.InitByMeshT(meshT);
    }
}
