/*
 * Carries what a body shape loader needs to dress one player: parent node, ids, callbacks and
 * owning pawn.
 */
namespace NetGame.PlayerApp
{
    public class PlayerAppParam
    {
        public UnityEngine.Transform RootTrans;
        public int BodyShapeId;
        public OnBodyShapeReady DealBodyShapeReadyFunc;
        public int SkinId;
        public OnSkinReady DealSkinReadyFunc;
        public NetPawnBase NetOwner;
    }
}
