using UnityEngine;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Base of every object a level registry spawns (pawns, weapons, projectiles, the gameplay itself).
    /// The registry sets Owner, GameLevel and ObjectID, then calls Initialize; Destroy takes the actor
    /// off its level and destroys its game object.
    /// </summary>
    public class Actor : MonoBehaviour
    {
        private Actor mOwner;
        private SwitchRegistry mGameLevel;
        private int mObjectID;
        private bool mIsDestroyed;

        /// <summary>
        /// The actor this one was spawned for (a pawn's controller, a weapon's pawn), or null.
        /// </summary>
        public Actor Owner
        {
            get { return mOwner; }
            set { mOwner = value; }
        }

        public SwitchRegistry GameLevel
        {
            get { return mGameLevel; }
            set { mGameLevel = value; }
        }

        /// <summary>
        /// Key of this actor on its level; later spawns get larger ids.
        /// </summary>
        public int ObjectID
        {
            get { return mObjectID; }
            set { mObjectID = value; }
        }

        public bool IsDestroyed
        {
            get { return mIsDestroyed; }
        }

        public Transform Transform
        {
            get { return transform; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion Rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// Where a name tag over the actor is drawn.
        /// </summary>
        public virtual Vector3 HeadNamePosition
        {
            get { return Position; }
        }

        /// <summary>
        /// The point aimed at when the whole body is the target.
        /// </summary>
        public virtual Vector3 CenterPosition
        {
            get { return Position; }
        }

        /// <summary>
        /// Called once by the level right after the actor is spawned and registered.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Takes the actor off its level and destroys its game object at the end of the frame.
        /// </summary>
        public virtual void Destroy()
        {
            mIsDestroyed = true;
            if (mGameLevel != null)
            {
                mGameLevel.RemoveActor(this);
            }
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
