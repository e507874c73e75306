// Stand-in for UnityEngine.AI (the Unity engine is not available here): the nav mesh is a flat open plane; the agent walks straight to its destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // How far every point is from the plane's edge (a setting; large, so space checks pass).
        public static float EdgeDistance { get; set; } = 1000f;

        // The nearest edge lies EdgeDistance away.
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit
            {
                position = sourcePosition + Vector3.forward * EdgeDistance,
                distance = EdgeDistance,
                hit = true
            };
            return true;
        }
    }

    // Walks in a straight line (the plane has no obstacles) toward its destination at speed, each frame.
    public class NavMeshAgent : MonoBehaviour
    {
        private Vector3 _destination;
        private Vector3 _nextPosition;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }

        public Vector3 destination
        {
            get { return hasPath ? _destination : transform.position; }
            set { SetDestination(value); }
        }

        // Where the agent is: the transform, unless it does not move the transform.
        public Vector3 nextPosition => hasPath && !updatePosition ? _nextPosition : transform.position;

        // Full speed toward the destination until within stoppingDistance.
        public Vector3 desiredVelocity
        {
            get
            {
                if (!hasPath || isStopped) return Vector3.zero;
                var to = _destination - nextPosition;
                return to.magnitude <= stoppingDistance ? Vector3.zero : to.normalized * speed;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!hasPath) _nextPosition = transform.position;
            _destination = target;
            hasPath = true;
            isStopped = false;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        public bool Warp(Vector3 newPosition)
        {
            hasPath = false;
            _nextPosition = newPosition;
            transform.position = newPosition;
            return true;
        }

        public void Stop()
        {
            isStopped = true;
        }

        private void Update()
        {
            if (!hasPath || isStopped) return;
            _nextPosition = Vector3.MoveTowards(nextPosition, _destination, speed * Time.deltaTime);
            if (updatePosition) transform.position = _nextPosition;
            if (updateRotation)
            {
                var dir = _destination - _nextPosition;
                dir.y = 0f;
                if (dir.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(dir);
            }
            if (_nextPosition == _destination) hasPath = false;
        }
    }
}
