/*
 * Declares an attack action with aim, fire and recovery timing fields, a standard or rapid mode,
 * and a reference to a thrown spawn object. Its constructor only forwards the animation and entity
 * to the base action.
 */
namespace Gameplay {
using UnityEngine;
using GameBase;

    public sealed class SpawnThrowAttack : ActionBase {
        AttackController attackController;
        float aimTime;
        bool isAiming;
        float fireTime;
        Vector3 aimPosition;
        float recoverTime;
        bool hasFired;
        Vector3 firePosition;
        SpawnThrowMode mode;
        float modeTime;
        SpawnThrowObject spawnThrowObject;
        public SpawnThrowAttack(Animation a, Entity2 b) : base(a, b) {
        }

        enum SpawnThrowMode {
            Standard,
            Rapid,
        }
    }
}
