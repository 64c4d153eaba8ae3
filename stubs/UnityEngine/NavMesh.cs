// Stands in for the engine's navigation (5.x, namespace UnityEngine): NavMeshAgent, NavMeshObstacle, NavMeshPath, NavMesh.
using System.Collections.Generic;

namespace UnityEngine
{
    public class NavMeshPath
    {
        internal Vector3[] points = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])points.Clone(); } }

        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

    }

    // The whole ground is walkable and open: a path is the straight line.
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // The area mask is ignored, and every call gives true and a complete two-corner path.
            // Unity gives false, or a partial or invalid status, where the mesh does not join the
            // points.
            path.points = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    // Moves straight to its destination at its speed, once a frame, and stops within the stopping distance.
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;

        public NavMeshAgent()
        {
            FrameTicker.Register(this);
        }

        public float speed { get; set; } = 3.5f;

        public float acceleration { get; set; } = 8f;

        public float angularSpeed { get; set; } = 120f;

        public float stoppingDistance { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public bool autoBraking { get; set; } = true;

        public bool autoRepath { get; set; } = true;

        public bool updatePosition { get; set; } = true;

        public bool updateRotation { get; set; } = true;

        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        public bool hasPath { get; private set; }

        public bool isStopped { get; set; }

        public Vector3 velocity { get; set; }

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : float.PositiveInfinity; }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            return NavMesh.CalculatePath(transform.position, targetPosition, NavMesh.AllAreas, path);
        }

        public void Stop() { isStopped = true; velocity = Vector3.zero; }

        public void Resume() { isStopped = false; }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        internal void Advance(float deltaTime)
        {
            if (!hasPath || isStopped)
                return;
            Vector3 position = transform.position, toTarget = target - position;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance || distance == 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            // The agent runs at full speed from its first frame and never reads acceleration,
            // autoBraking or avoidance settings, unlike Unity's agent, which speeds up and brakes.
            float step = System.Math.Min(speed * deltaTime, distance - stoppingDistance);
            Vector3 direction = toTarget / distance;
            velocity = deltaTime > 0f ? direction * (step / deltaTime) : Vector3.zero;
            if (updatePosition)
                transform.position = position + direction * step;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1E-06f)
                transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    // Keeps its shape and carving settings; paths are straight lines, so nothing goes round it.
    public class NavMeshObstacle : Behaviour
    {
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;

        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 1f;

        public bool carving { get; set; }

        public bool carveOnlyStationary { get; set; } = true;

        public float carvingMoveThreshold { get; set; } = 0.1f;

        public float carvingTimeToStationary { get; set; } = 0.5f;

        public Vector3 velocity { get; set; }
    }
}
