// Stand-in for Unity's UnityEngine.AI navigation (no Unity here, no nav mesh): the agent walks in a straight line to
// its destination at its speed, stopping at stoppingDistance; every point counts as on the mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool updateRotation { get; set; } = true;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }

        Vector3 target;

        public Vector3 destination
        {
            get => hasPath ? target : transform.position;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        /// <summary>Straight-line distance left to the destination; 0 without a path.</summary>
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        void Update()
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped || Time.deltaTime <= 0f) return;
            Vector3 pos = transform.position;
            float left = Vector3.Distance(pos, target);
            if (left <= stoppingDistance) return;
            // ends a hair inside stoppingDistance, so float rounding does not leave it just outside
            Vector3 next = Vector3.MoveTowards(pos, target, Mathf.Min(speed * Time.deltaTime, left - stoppingDistance * 0.9999f));
            velocity = (next - pos) / Time.deltaTime;
            transform.position = next;
            Vector3 flat = new Vector3(velocity.x, 0f, velocity.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Every point is on the mesh here: the answer is the given point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
            return true;
        }
    }
}
