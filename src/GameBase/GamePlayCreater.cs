/*
 * Builds the game play actor for a level. CreateGamePlay returns false on a null level. It may
 * override the main cid in the init param from the outland table, then picks the actor type, adds
 * the actor to the level, registers it as the level's game play and initializes it with the param.
 */
using System;
using UnityEngine;

using CSVData;
using Gameplay;

namespace GameBase
{
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
    public class GamePlayCreater
    {
        /// <summary>
        /// Create a game play
        /// </summary>
        /// <param name="level">The game level</param>
        /// <param name="param">The init param</param>
        public static bool CreateGamePlay(SwitchRegistry level, GamePlayInitParam param)
        {
            // A null level fails at once, before the outland table or the param is touched.
            if (level == null)
            {
                return false;
            }

            OutlandData infoById;
            infoById = Outland.Instance.GetOutlandDataById(param.OutlandId);
            // When the outland row's MapType equals 8, the main cid is replaced by a fixed value.
            // This happens before Init, so Init reads the replaced value, and the caller's param
            // object is changed as well.
            if (infoById != null && (long)infoById.MapType == 8L)
            {
                param.MainCid = 31001U;
            }
            Type gamePlayType;
            gamePlayType = GetGamePlayType(param);
            if (gamePlayType == null)
            {
                return false;
            }
            // AddActor places the new actor at the origin with identity rotation. SetGamePlay
            // stores it first, so GetGamePlay on the next line returns this same actor for Init.
            level.SetGamePlay(level.AddActor(gamePlayType, null, Vector3.zero, Quaternion.identity, false, null) as GameBase.GamePlay);
            level.GetGamePlay().Init(param);
            return true;
        }

        /// <summary>
        /// Select the game play type by init param
        /// </summary>
        /// <param name="param">The init param</param>
        private static Type GetGamePlayType(GamePlayInitParam param)
        {
            // The param is not consulted; the same type is returned for every outland.
            return typeof(GamePlay);
        }
    }
#pragma warning restore 0168 // variable declared but not used.
#pragma warning restore 0219 // variable assigned but not used.
#pragma warning restore 0414 // private field assigned but not used.
}
