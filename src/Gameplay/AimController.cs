namespace Gameplay
{
    /// <summary>
    /// Per-player aim state; PlayerModule sets it up with itself as owner.
    /// </summary>
    public sealed class AimController : ObClassBase
    {
        UnityEngine.GameObject target;
        float timer;
        bool active;
        PlayerModule owner;

        public void Init(PlayerModule owner)
        {
            this.owner = owner;
            target = null;
            timer = 0f;
            active = false;
        }

        /// <summary>
        /// Per frame: keeps the object the owner's view ray hits while it is on the enemy layer;
        /// timer counts how long it has stayed aimed at.
        /// </summary>
        public void CheckInLayer()
        {
            UnityEngine.RaycastHit hit;
            if (UnityEngine.Physics.Raycast(owner.Entity.GetPosition(), owner.Entity.GetViewDirection(), out hit)
                && hit.collider.gameObject.layer == LayerDefine.ENEMY)
            {
                if (target != hit.collider.gameObject)
                {
                    target = hit.collider.gameObject;
                    timer = 0f;
                }
                timer += UnityEngine.Time.deltaTime;
                active = true;
            }
            else
            {
                target = null;
                timer = 0f;
                active = false;
            }
        }
    }
}
