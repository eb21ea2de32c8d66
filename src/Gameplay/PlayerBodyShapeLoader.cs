using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Holds the state for loading one body shape and the skin dressed on it; only fields and
    /// accessors are defined here.
    /// </summary>
    public sealed class PlayerBodyShapeLoader : ObClassBase
    {
        public int BodyShapeId
        {
            get { return bodyShapeId; }
            // The setter is private, so the id can change only from inside this class.
            private set
            {
                bodyShapeId = value;
            }
        }

        Transform BodyShapeParent
        {
            get { return bodyShapeParent; }
            set { bodyShapeParent = value; }
        }

        NetGame.PlayerApp.PlayerSkinParam SkinParam
        {
            get { return skinParam; }
            set { skinParam = value; }
        }

        private NetGame.PlayerApp.OnBodyShapeReady bodyShapeReadyFunc = null;

        Vector3 bodyScale = Vector3.one;

        NetGame.NetPawnBase netOwner = null;
        private string bodyShapeUrl = null;
        /// <summary>
        /// Three pairs of name and Transform below hold named attachment points found on the loaded
        /// body.
        /// </summary>
        string[] pointNames = new string[ConstantTable.ayn(95864)];
        string pointNameA = null;

        Transform pointA = null;
        string pointNameB = null;
        Transform pointB = null;
        string pointNameC = null;
        Transform pointC = null;

        Transform[] points = new Transform[ConstantTable.ayn(95868)];
        UnityEngine.Object loadedAsset;


        private GameObject bodyShapeObj = null;

        /// <summary>
        /// Pairs each hit-box position with its collider; stays null until something fills it.
        /// </summary>
        private List<KeyValuePair<HitBoxPos, Collider>> hitBoxColliders = null;

        /// <summary>
        /// Each loader owns its own skin instance, so skins are never shared between players.
        /// </summary>
        NetGame.PlayerApp.PlayerSkin skin = new NetGame.PlayerApp.PlayerSkin();
        /// <summary>
        /// Counts outstanding loads.
        /// </summary>
        int loadCounter = 0;
        int bodyShapeId;
        Transform bodyShapeParent;
        NetGame.PlayerApp.PlayerSkinParam skinParam;
    }
}
