/*
 * Holds fields for the main pawn, the map scale, origin and size, and the last position for the
 * PVPMiniMapBhvr window.
 */
namespace Gameplay
{
    using NetGame.Player;
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpMiniMapView : BehaviourLocator<PvpMiniMapView, PVPMiniMapBhvr>
    {
        private NetPlayerPawnBase mainPawn;
        private float mapScale;
        private Vector3 mapOrigin;
        private float mapWidth;
        private float mapHeight;
        private Vector3 lastPosition;
    }
}
