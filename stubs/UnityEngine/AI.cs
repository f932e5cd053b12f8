/*
 * Stand-in for Unity's NavMeshAgent: with no navigation mesh here, an enabled agent moves its
 * object straight toward the destination at its speed and stops at the stopping distance.
 */
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        public float remainingDistance => hasDestination ? Vector3.Distance(transform.position, destination) : 0f;

        internal void Step(float dt)
        {
            if (!enabled || !hasDestination) return;
            float left = remainingDistance - stoppingDistance;
            if (left <= 0) return;
            transform.position += (destination - transform.position).normalized * System.Math.Min(speed * dt, left);
        }
    }
}
