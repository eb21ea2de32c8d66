/*
 * Declares the flame fire mode's clock-source state: timing floats, the owning flame weapon, and
 * hit times kept per pawn and per game object.
 */
using LocalGame;
using GameBase;
using GameWeapon;
using UnityEngine;

using System.Collections.Generic;

namespace Gameplay
{
    public sealed class FlameComponent : ClockSource
    {
        float
            updateInterval,
            timeIncrement,
            lastFrameTime,
            startTime,
            elapsedTime;

        private WeaponFlame flameWeapon;

        private Dictionary<PawnBase, float> pawnHitTimes = new Dictionary<PawnBase, float>();

        private Dictionary<GameObject, float> objectHitTimes = new Dictionary<GameObject, float>();
    } 
}
