/*
 * Declares input contracts and two input event records. IInputHandler takes a SessionManager in
 * Initialize and exposes begin, update and end hooks. IInputEvent exposes Payload, which
 * TouchInputEvent and KeyInputEvent answer with a fixed InputEventType tag, so code holding an
 * IInputEvent can switch on that tag and cast to the matching struct.
 */
using System;

namespace Gameplay
{
    public interface IInputHandler : ObClassBase
    {
        void Initialize(SessionManager session);

        void OnBegin();

        void OnUpdate();

        void OnEnd();
    }

    public interface IInputEvent : ObClassBase
    {
        InputEventType Payload();
    }

    public partial struct TouchInputEvent : ObClassBase, IInputEvent
    {
        /// <summary>
        /// Field types are written with global::, which starts the lookup at the root namespace, so
        /// a nested namespace or type named System, UnityEngine or Gameplay cannot capture them.
        /// </summary>
        public global::System.Int32 FingerId;

        public global::UnityEngine.TouchPhase Phase;

        public global::Gameplay.TouchEventKind Kind;

        public global::UnityEngine.Vector2 Position;

        public global::UnityEngine.Vector2 DeltaPosition;

        public global::UnityEngine.Vector2 StartPosition;

        public global::System.Single Time;

        public global::System.Single Duration;

        public global::System.Single Pressure;

        /// <summary>
        /// Storing this struct in an IInputEvent variable boxes a copy, so later changes to the
        /// original struct are not seen through that variable.
        /// </summary>
        public InputEventType Payload()
        {
            return InputEventType.Touch;
        }
    }

    public partial struct KeyInputEvent : ObClassBase, IInputEvent
    {
        public global::UnityEngine.KeyCode Key;

        public global::Gameplay.KeyState State;

        public global::System.Single Time;

        public global::System.Single HoldTime;

        public global::System.Boolean IsDown;

        public global::System.Boolean IsRepeat;

        public global::System.Boolean IsModifier;

        public InputEventType Payload()
        {
            return InputEventType.Key;
        }
    }
}
