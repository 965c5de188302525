// Stand-in for Unity's navigation (plain): an agent walks straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance;
        public bool updatePosition = true, updateRotation = true, isStopped;
        Vector3 target;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            this.target = target;
            hasPath = true;
            return true;
        }
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }

        void OnDisable() => ResetPath();

        /// <summary>Each frame: a straight step of speed x deltaTime toward the destination, up to
        /// stoppingDistance from it, turning toward the way it walks at angularSpeed.</summary>
        void EngineUpdate()
        {
            float dt = Time.deltaTime;
            Vector3 to = target - transform.position;
            float left = to.magnitude - stoppingDistance;
            if (!hasPath || isStopped || left <= 0 || dt <= 0) { velocity = Vector3.zero; return; }
            Vector3 step = to.normalized * Mathf.Min(speed * dt, left);
            velocity = step / dt;
            if (updatePosition) transform.position += step;
            Vector3 flat = new Vector3(step.x, 0, step.z);
            if (updateRotation && flat.sqrMagnitude > 1e-10f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
        }
    }

    /// <summary>Keeps its settings; agents here walk straight and do not steer around it.</summary>
    public class NavMeshObstacle : Behaviour
    {
    }
}
