// Stand-in for Unity's navigation (UnityEngine.AI): an agent on flat ground that moves straight toward
// its destination at its speed, keeping its height, while enabled and not stopped. A disabled agent
// takes no destination and logs an error, as Unity's does.
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath, stopped;
        public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f;
        public bool autoBraking = true, updatePosition = true, updateRotation = true;
        public int avoidancePriority = 50;

        public Vector3 destination { get => target; set => SetDestination(value); }
        public bool isOnNavMesh => enabled;
        public bool pathPending => false;
        public float remainingDistance => hasPath ? Flat(target - transform.position).magnitude : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled) { Debug.LogError("SetDestination can only be called on an active agent on a NavMesh"); return false; }
            this.target = target;
            hasPath = true;
            return true;
        }
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        void Update()
        {
            if (!hasPath || stopped || !updatePosition) return;
            Vector3 toTarget = Flat(target - transform.position);
            float step = speed * Time.deltaTime;
            if (updateRotation && toTarget != Vector3.zero) transform.rotation = Quaternion.LookRotation(toTarget);
            transform.position += toTarget.magnitude <= step ? toTarget : toTarget.normalized * step;
        }
    }
}
