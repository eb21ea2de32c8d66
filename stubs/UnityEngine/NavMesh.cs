// Stand-in for the Unity engine's navigation (NavMesh, NavMeshAgent, NavMeshPath, NavMeshHit, OffMeshLink):
// the walkable surface is one flat plane at height 0 without obstacles, paths are straight lines, and an
// agent moves straight to its destination at its speed with the frame loop.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])m_Corners.Clone(); } }
    }

    public static class NavMesh
    {
        internal static Vector3 OnPlane(Vector3 p) { return new Vector3(p.x, 0f, p.z); }

        /// <summary>
        /// areaMask is not read here, in CalculatePath or in Raycast. Unity keeps to the NavMesh
        /// areas that the mask names.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            float distance = System.Math.Abs(sourcePosition.y);
            if (distance > maxDistance) return false;
            hit.position = OnPlane(sourcePosition);
            hit.normal = Vector3.up;
            hit.distance = distance;
            hit.hit = true;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.m_Corners = new[] { OnPlane(sourcePosition), OnPlane(targetPosition) };
            return true;
        }

        // Nothing blocks a straight line on the plane, so the ray reaches its target.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = OnPlane(targetPosition);
            hit.normal = Vector3.up;
            hit.distance = Vector3.Distance(OnPlane(sourcePosition), hit.position);
            return false;
        }
    }

    public sealed class NavMeshAgent : Behaviour, IEngineTick
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public int walkableMask { get; set; } = -1;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool autoBraking { get; set; } = true;
        public bool autoRepath { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get; private set; }

        public Vector3 destination
        {
            get { return m_Destination; }
            set { SetDestination(value); }
        }

        /// <summary>
        /// The destination is taken at once and the call always returns true. Unity may need a few
        /// frames to compute the path, and can report failure.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = NavMesh.OnPlane(target);
            m_HasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        /// <summary>
        /// acceleration and autoBraking are not read. The agent runs at full speed from its first
        /// frame, stops dead and faces its target at once. Unity's agent speeds up, brakes and
        /// turns at its angular speed.
        /// </summary>
        void IEngineTick.EngineTick(float deltaTime)
        {
            if (!m_HasPath || isStopped)
            {
                velocity = desiredVelocity = Vector3.zero;
                return;
            }
            Vector3 here = NavMesh.OnPlane(transform.position);
            Vector3 toTarget = m_Destination - here;
            float distance = toTarget.magnitude;
            if (distance <= Mathf.Max(stoppingDistance, 1E-3f))
            {
                velocity = desiredVelocity = Vector3.zero;
                return;
            }
            desiredVelocity = toTarget / distance * speed;
            float step = Mathf.Min(speed * deltaTime, distance);
            Vector3 next = here + toTarget / distance * step;
            velocity = deltaTime > 0f ? (next - here) / deltaTime : Vector3.zero;
            transform.position = next;
            if (toTarget.sqrMagnitude > 1E-8f) transform.rotation = Quaternion.LookRotation(toTarget);
        }
    }

    public sealed class OffMeshLink : Behaviour
    {
        public bool activated { get; set; } = true;
    }

    public struct OffMeshLinkData
    {
    }
}
