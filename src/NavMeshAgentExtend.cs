/*
 * Moves a GameObject toward a target each time DoMove is called. It either follows NavMesh corners
 * when the static UseNavMesh is on, or heads straight at the target while probing ahead with
 * physics raycasts and clamping to an optional rectangle. Callers set the destination with
 * SetVector, call CalAngle once so the detour search has its angle table, and then call DoMove
 * every tick with the elapsed time. Each DoMove checks arrival in CheckToDest, refreshes the path
 * in CalPath, steps in Move and rotates in Turning. When the way is blocked, GetDirByRayCast picks
 * a free heading and stores a nearby detour point that replaces the target for up to 20 calls.
 * navMeshType selects among several movement branches and starts at 3.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class NavMeshAgentExtend : MonoBehaviour {
    /// <summary>
    /// Number of headings in the detour fan built by CalAngle: 0°, +10°, -10°, +20° and so on,
    /// alternating sides and ending at +180° for index 35.
    /// </summary>
    private const int stepCount = 36;
    /// <summary>
    /// Shared by every instance. True moves along NavMesh paths through the agent; false moves
    /// straight at the target with raycast probing and boundary clamping.
    /// </summary>
    public static bool UseNavMesh = false;
    public float speed;
    public float stopDistance;
    public bool isMoving = false;

    /// <summary>
    /// Selects the branch taken in DoMove, CalPath and Move; at 3 the straight-line raycast mover
    /// in Move's last branch runs, and ray detours are timed through changeCount.
    /// </summary>
    int navMeshType = 3;

    protected bool canSearchAgain = true;

    /// <summary>
    /// Point steered to this tick. It starts as the SetVector target, but DoMove may replace it
    /// with the detour point rayDir and CalPath may zero its x, while originalDest keeps the
    /// requested destination.
    /// </summary>
    private Vector3 targetVec;
    /// <summary>
    /// Position captured by CheckToDest at the start of each DoMove; Move and GetDirByRayCast
    /// measure from it even after the transform has moved in the same call.
    /// </summary>
    private Vector3 myVec;

    private Transform myTransform;
    private NavMeshAgent agent;
    private NavMeshPath path;
    private Vector3 offMeshVec;
    /// <summary>
    /// Index into paths of the point being walked toward; only resetIndex sets it.
    /// </summary>
    private int index;
    /// <summary>
    /// Gate for DoMove outside the type-1 branch; ReStart sets it and Stop clears it, and both
    /// return at once when there is no NavMeshAgent.
    /// </summary>
    private bool start;
    private float deltaTime;

    private bool needCollider;
    public float colliderDistance;
    private List<NavMeshAgentExtend> listTransCollider;
    private Vector3 colVec = new Vector3();
    private Vector3 tVec = new Vector3();

    /// <summary>
    /// At the default 0, CalPath recomputes the path on every call; SetSlowFindRoad raises it.
    /// </summary>
    private int findPathInterval;
    private int curFindPathTurn;

    private Vector3[] paths;
    private bool useStopDistance = false;
    /// <summary>
    /// Destination requested through SetVector. Turning faces it on arrival, and Move stops once
    /// within one step of it.
    /// </summary>
    private Vector3 originalDest;

    private NavMeshObstacle obstacle;

    private int colliderLayer;
    private int laymask;
    private Vector3 rayDir = Vector3.zero;
    /// <summary>
    /// True while a detour is active and rayDir overrides targetVec.
    /// </summary>
    private bool isRayDir = false;

    int currentWaypoint = 0;

    /// <summary>
    /// Set by SetMoveDir; a change ends any type-3 detour.
    /// </summary>
    int moveDir = -1;

    private float angleStep = 10f;
    /// <summary>
    /// Cosine and sine of each fan angle, filled by CalAngle; while null, GetDirByRayCast returns
    /// without searching.
    /// </summary>
    private float[] angleCos;
    private float[] angleSin;

    /// <summary>
    /// Number of DoMove calls a detour point stays in force.
    /// </summary>
    private int changeDestCount = 20;

    public bool bUseChangeTarget = true;

    private Vector3 cross;
    /// <summary>
    /// Side chosen by the type-2 sidestep; reused while originalDest still equals targetVec.
    /// </summary>
    private bool clockwise;

    /// <summary>
    /// Removes any Rigidbody and configures the agent so it does not brake, repath or avoid on its
    /// own. With no agent it returns early, leaving needTurn false, so Turning never rotates the
    /// object.
    /// </summary>
    void Awake() {
        myTransform = transform;
        colliderDistance = 0;
        needCollider = true;
        path = new NavMeshPath();
        offMeshVec = new Vector3();
        agent = GetComponent<NavMeshAgent>();
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            GameObject.Destroy(rigidbody);
        }
        if (agent == null)
        {
            return;
        }
        // With infinite acceleration and zero speed, the agent's own speed stays 0 until the
        // type-1 branch of DoMove copies speed into it.
        agent.acceleration = float.MaxValue;
        agent.angularSpeed = 1000;
        agent.speed = 0;
        agent.radius = 0.5f;
        originalDest = Vector3.zero;
        originalDest.z = -999;
        // The agent is active only when NavMesh movement is on; ReStart and Resume re-enable it
        // under the same rule.
        agent.enabled = UseNavMesh;
        moveDir = -1;

        // Type 1 pairs the agent with a carving obstacle. DoMove enables the obstacle while
        // standing still and the agent while moving, so the two are not on at once.
        if(navMeshType == 1)
        {
            obstacle = GetComponent<NavMeshObstacle>();
            if(obstacle == null)
            {
                obstacle = gameObject.AddComponent<NavMeshObstacle>();
                obstacle.enabled = false;
                obstacle.carving = true;

                obstacle.carvingMoveThreshold = 0;
                obstacle.carvingTimeToStationary = 0;
                obstacle.carveOnlyStationary = false;
            }
        }
        agent.autoBraking = false;
        agent.autoRepath = false;
        agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        needTurn = true;
    }

    bool hasBoundary = false;
    Vector4 vecBoundary;
    /// <summary>
    /// Packs the clamp rectangle as x = minimum x, z = maximum x, w = minimum z, y = maximum z, as
    /// read by MoveInBoundary, and turns clamping on.
    /// </summary>
    public void SetBoundary(Vector4 boundary)
    {
        hasBoundary = true;
        vecBoundary = boundary;
    }

    public void SetNeedBoundary(bool bBoundary)
    {
        hasBoundary = bBoundary;
    }

    public void SetObstacleAvoidance()
    {

    }

    /// <summary>
    /// Builds the fan of headings GetDirByRayCast tries, nearest to straight ahead first. The angle
    /// grows by 10° on every odd index, and even indices use its negative. Trace: i=0 gives 0°, i=1
    /// +10°, i=2 -10°, i=3 +20°, up to i=34 at -170° and i=35 at +180°. It must run before any
    /// detour search can succeed.
    /// </summary>
    public void CalAngle(bool left)
    {
        // Converts the step to radians, replacing the 10 the field starts with.
        angleStep = 10 * Mathf.PI / 180f;
        angleCos = new float[stepCount];
        angleSin = new float[stepCount];

        float fSum = 0;
        float fDir = 0;
        float fBase = 1;

        for (int i = 0; i < stepCount; ++i)
        {
            if (i % 2 == 0)
            {
                fDir = -fBase;
            }
            else
            {
                fSum += angleStep;
                fDir = fBase;
            }
            angleCos[i] = Mathf.Cos(fSum * fDir);
            angleSin[i] = Mathf.Sin(fSum * fDir);
        }
    }

    bool needTurn;

    public void SetNeedTurn(bool pNeedTurn)
    {
        needTurn = pNeedTurn;
    }

    public void SetNeedCollider(bool hasCollider)
    {
        needCollider = hasCollider;
    }

    public void RemoveNavMeshAgent()
    {
        if (agent != null)
        {
            Destroy(agent);
            agent = null;
        }
    }

    /// <summary>
    /// A changed direction ends any type-3 detour and resets its counter; repeating the same value
    /// has no effect.
    /// </summary>
    public void SetMoveDir(int pMoveDir)
    {
        if (moveDir != pMoveDir)
        {
            if (navMeshType == 3)
            {
                isRayDir = false;
                changeCount = 0;
            }
            moveDir = pMoveDir;
        }
    }

    void Start () {
        // Awake zeroes colliderDistance, so this runs unless it is assigned between Awake and
        // Start. The probe radius is the capsule radius times the x scale, floored at 0.1: radius
        // 0.5 at scale 0.1 gives 0.05, which is raised to 0.1.
        if (colliderDistance == 0)
        {
            CapsuleCollider col = GetComponent<CapsuleCollider>();
            if (col != null)
            {
                colliderDistance = col.radius * transform.localScale.x;
                if(colliderDistance < 0.1f)
                {
                    colliderDistance = 0.1f;
                }
                if(navMeshType == 1)
                {
                    // The type-1 obstacle is sized from the unscaled capsule radius, unlike
                    // colliderDistance.
                    obstacle.size = new Vector3(col.radius, 1, col.radius);
                    obstacle.center = col.center;
                }
                if (agent == null)
                {
                    return;
                }
                agent.radius = colliderDistance;
            }
        }
    }

    /// <summary>
    /// The layer argument is stored unchanged as the raycast layer mask, so Physics.RaycastAll
    /// reads it bitwise. Without an agent nothing is stored and the mask stays 0, with which the
    /// raycasts detect nothing.
    /// </summary>
    public void SetColliderGroup(List<NavMeshAgentExtend> list, int layer)
    {
        if (agent == null)
        {
            return;
        }
        listTransCollider = list;
        colliderLayer = layer;
        laymask = colliderLayer;
    }

    /// <summary>
    /// Clamps x and z into the SetBoundary rectangle, but only when clamping is on and UseNavMesh
    /// is off; y is kept. Example: boundary (0, 10, 20, -5) and point (25, 1, -8) give (20, 1, -5).
    /// </summary>
    Vector3 MoveInBoundary(Vector3 pV)
    {
        if (hasBoundary && !UseNavMesh)
        {
            if (pV.x < vecBoundary.x)
            {
                pV.x = vecBoundary.x;
            }
            else if (pV.x > vecBoundary.z)
            {
                pV.x = vecBoundary.z;
            }

            if (pV.z < vecBoundary.w)
            {
                pV.z = vecBoundary.w;
            }
            else if (pV.z > vecBoundary.y)
            {
                pV.z = vecBoundary.y;
            }
        }
        return pV;
    }

    /// <summary>
    /// Last distinct target, kept to detect when SetVector receives a new one.
    /// </summary>
    Vector3 recordPos;
    int recordCount = 0;
    int setTimes = 0;
    /// <summary>
    /// Sets the destination, by default at this object's own height so movement stays level. A
    /// target that differs from recordPos (Unity's != compares approximately) resets the stall
    /// counter recordCount and flips the preferred detour side lastState. In direct mode, every
    /// 500th repeat of an identical target does the same. setTimes is not cleared on a new target,
    /// so repeats add up across targets.
    /// </summary>
    public void SetVector(Vector3 pV, bool needStopDistance, bool setYToSelfY = true)
    {
        if (setYToSelfY)
        {
            pV.y = myTransform.position.y;
        }
        // Type 4 only stores the target and does not call ReStart.
        if (navMeshType == 4)
        {
            useStopDistance = needStopDistance;
            targetVec = pV;
        }
        else
        {
            useStopDistance = needStopDistance;
            targetVec = pV;

            originalDest = pV;
            if (recordPos != pV)
            {
                recordPos = pV;
                recordCount = 0;
                // Negation leaves 0 at 0, so this swaps sides only after GetDirByRayCast has
                // chosen one.
                lastState = -lastState;
            }
            else
            {
                if(!UseNavMesh)
                {
                    setTimes++;
                    if (setTimes >= 500)
                    {
                        recordCount = 0;
                        setTimes = 0;
                        lastState = -lastState;
                    }
                }
            }
        ReStart();
        }
    }

    /// <summary>
    /// Halts movement and disables the agent; outside type 1, DoMove then does nothing until
    /// ReStart.
    /// </summary>
    public void Stop()
    {
        if (agent == null)
        {
            return;
        }
        start = false;
        isMoving = false;
        agent.enabled = false;        
    }

    public void ReStart()
    {
        if (agent == null)
        {
            return;
        }
        start = true;
        isMoving = true;
        if (UseNavMesh)
        {
            agent.enabled = true;
        }
    }

    /// <summary>
    /// For types 2 and 3, disables the agent; it also turns off collision probing and any detour,
    /// and Resume turns probing back on. In those types, with no agent, it returns before touching
    /// needCollider.
    /// </summary>
    public void Pause()
    {
        if (navMeshType == 2 || navMeshType == 3)
        {
            if (agent == null)
            {
                return;
            }
            agent.enabled = false;
        }
        needCollider = false;
        isRayDir = false;
    }

    public void Resume()
    {
        if (navMeshType == 2 || navMeshType == 3)
        {
            if (agent == null)
            {
                return;
            }
            if (UseNavMesh)
            {
                agent.enabled = true;
            }
        }
        needCollider = true;
    }

    /// <summary>
    /// With an interval of 30, CalPath recomputes on every 31st call: curFindPathTurn counts from 0
    /// to 29 without recomputing, then at 30 it recomputes and restarts at 0.
    /// </summary>
    public void SetSlowFindRoad()
    {
        curFindPathTurn = 0;
        findPathInterval = 30;
    }

    public Vector3 TargetVec
    {
        get { return targetVec; }
    }

    public List<NavMeshAgentExtend> ListTransCollider
    {
        get { return listTransCollider; }
    }

    public Vector3 RayDir
    {
        get { return rayDir; }
    }

    int noWayByRayCastTimes = 0;
    int changeCount = 0;
    int dirTimes = 0;
    bool moveCross = false;
    /// <summary>
    /// Advances one tick using timedelta as the step time. The order is: stall check, type-1 agent
    /// handling, detour substitution, arrival check, path refresh, then a step toward paths[index]
    /// with turning. When no waypoint remains, the object only turns and isMoving is cleared.
    /// </summary>
    public void DoMove(float timedelta, bool useRayCast = true)
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // In NavMesh mode, ten or more detour searches since the target last changed stop movement
        // until SetVector gives a different target.
        if(UseNavMesh && recordCount >= 10)
        {
            isMoving = false;
            isRayDir = false;
            return;
        }
        // Type 1 lets the agent walk. Within one step (or stopDistance) of the target, the agent
        // is switched off and the obstacle on; otherwise the reverse, with the destination set
        // again on each call.
        if (navMeshType == 1)
        {
            agent.speed = speed;
            float distance = speed * timedelta;
            if (useStopDistance)
                distance = stopDistance;
            if (agent.enabled == true)
            {
                agent.stoppingDistance = distance;
            }
            if (Vector3.Distance(myTransform.position, targetVec) <= distance)
            {
                agent.enabled = false;
                obstacle.enabled = true;
                isMoving = false;
            }
            else
            {
                obstacle.enabled = false;
                agent.enabled = true;
                agent.SetDestination(targetVec);
                isMoving = true;
            }
            return;
        }
        if (!start)
        {
            return;
        }
        deltaTime = timedelta;
        // While a type-3 detour is active, its point replaces the target for up to changeDestCount
        // calls, and the call after the 20th ends it. targetVec keeps the detour point until
        // SetVector sets it again.
        if (navMeshType == 3 && isRayDir && changeCount < changeDestCount)
        {
            targetVec = rayDir;
            changeCount++;
        }
        else if (navMeshType == 3 && changeCount >= changeDestCount)
        {
            isRayDir = false;
            changeCount = 0;
        }

        // A NaN or infinite target skips the tick without changing any state.
        if (float.IsNaN(targetVec.x) || float.IsNaN(targetVec.y) || float.IsNaN(targetVec.z)
            || float.IsInfinity(targetVec.x) || float.IsInfinity(targetVec.y) || float.IsInfinity(targetVec.z))
        {
            return;
        }

        if (CheckToDest())
        {
            CalPath();
        }

        // Turning is measured from the position before the step, so the object faces the way it
        // just moved.
        if (paths != null && index < paths.Length)
        {
            Vector3 fromVec = myTransform.position;
            Move(paths[index], useRayCast);
            if (isMoving)
            {
                Turning(paths[index], fromVec);
            }
        }
        else
        {
            // With no waypoint left during a detour, a fresh heading is searched and the object
            // faces the real destination.
            if (navMeshType == 3 && isRayDir)
            {
                GetDirByRayCast(false);
                Turning(originalDest, myTransform.position);
            }
            else
            {
                Turning(targetVec, myTransform.position);
            }
            isMoving = false;
            if (navMeshType == 1)
            {
                agent.enabled = false;
                obstacle.enabled = true;
            }
        }
        if (navMeshType == 1 && agent.enabled && obstacle.enabled)
        {
            Debug.LogError("Error");
        }
    }

    /// <summary>
    /// Vector3.Equals compares components exactly, unlike Unity's approximate ==, so only landing
    /// precisely on targetVec counts as arrival. Then the path is cleared, the object faces
    /// originalDest and DoMove skips CalPath.
    /// </summary>
    private bool CheckToDest()
    {
        myVec = myTransform.position;
        if (Vector3.Equals(myVec, targetVec))
        {
            isMoving = false;
            Turning(originalDest, myTransform.position);
            paths = null;
            return false;
        }
        else
        {
            isMoving = true;
        }
        return true;
    }

    /// <summary>
    /// Rebuilds paths at most every findPathInterval+1 calls, but validates it and picks the
    /// waypoint index on every call. In NavMesh mode the corners come from the agent, or from
    /// NavMesh.CalculatePath when the agent is disabled; otherwise paths holds two points, from
    /// here to targetVec.
    /// </summary>
    private void CalPath()
    {
        if (curFindPathTurn >= findPathInterval)
        {
            if (navMeshType == 1)
            {
                obstacle.enabled = false;
                agent.enabled = true;
            }

            if (UseNavMesh && !isRayDir && agent != null)
            {
                // Makes up to two attempts. When the first yields no corners and an incomplete
                // status, targetVec.x is set to 0 and the query repeats; the changed targetVec
                // persists after this call.
                for (int i = 0; i < 2; ++i)
                {
                    if (agent.enabled == true)
                    {
                        agent.CalculatePath(targetVec, path);
                    }
                    else
                    {
                        NavMesh.CalculatePath(myTransform.position, targetVec, -1, path);
                    }
                    if (path.corners.Length > 0)
                    {
                        break;
                    }
                    if (path.status == NavMeshPathStatus.PathComplete)
                    {
                        break;
                    }
                    targetVec.x = 0;
                }

                // Overwrites the last corner so the walked path ends exactly on targetVec.
                if (path.corners.Length > 0)
                {
                    if (path.corners[path.corners.Length - 1] != targetVec)
                    {
                        path.corners[path.corners.Length - 1] = targetVec;
                    }
                }
                paths = path.corners;
            }
            else
            {
                paths = new Vector3[] { myTransform.position, targetVec };
            }
            curFindPathTurn = 0;
        }
        else
        {
            curFindPathTurn++;
        }
        if (paths != null)
        {
            // path.status comes from the last NavMesh query, if any; when UseNavMesh is off, the
            // second branch accepts any status.
            if (paths.Length > 1)
            {
                // A partial path whose reachable end lies under 1 unit away is dropped, so DoMove
                // stops and turns in place; a farther end is walked toward.
                if (path.status == NavMeshPathStatus.PathPartial)
                {
                    myVec = myTransform.position;
                    offMeshVec = paths[paths.Length - 1];
                    if (!Vector3.Equals(myVec, offMeshVec))
                    {
                        if (Vector3.Distance(myTransform.position, offMeshVec) < 1)
                        {
                            paths = null;
                        }
                        else
                        {
                            resetIndex();
                        }
                    }

                }
                else if (path.status == NavMeshPathStatus.PathComplete || !UseNavMesh)
                {
                    resetIndex();
                }
            }
            else
            {
                // With zero or one corner, a target within 3 units drops the path; otherwise,
                // outside type 1, a straight two-point path replaces it.
                if (Vector3.Distance(myTransform.position, targetVec) < 3)
                {
                    paths = null;
                }
                else if (navMeshType != 1)
                {
                    paths = new Vector3[] { myTransform.position, targetVec };
                    resetIndex();
                }
            }
        }
    }

    /// <summary>
    /// Starts at point 1, the first after the start point. In direct mode it then skips points
    /// lying within 0.3 of their predecessor, never passing the last point. Trace with [A, B, C]
    /// and A–B under 0.3: at i=0 the index moves to 2, and at i=1 the index equals the last point,
    /// so the loop stops. A two-point path stays at 1.
    /// </summary>
    void resetIndex()
    {
        index = 1;
        if (UseNavMesh)
        {
            return;
        }
        for (int i = 0; i < paths.Length - 1; ++i)
        {
            if (paths.Length - 1 <= index)
            {
                break;
            }

            if (Vector3.Distance(paths[i], paths[i + 1]) < 0.3f)
            {
                index++;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Steps toward waypoint v by speed times deltaTime, measuring from myVec; disFrom2Begin is the
    /// distance to originalDest. Once within one step of originalDest (or within stopDistance when
    /// useStopDistance is set), the object stops. It snaps onto v unless useStopDistance is set.
    /// </summary>
    private void Move(Vector3 v, bool useRayCast)
    {
        float distance = speed * deltaTime;

        if (useStopDistance)
            distance = stopDistance;

        // colVec is zeroed here and added to the step direction below, so it leaves the direction
        // unchanged.
        colVec = Vector3.zero;
        float disFrom2End = Vector3.Distance(myVec, v);
        float disFrom2Begin = Vector3.Distance(myVec, originalDest);

        if (disFrom2Begin > distance || moveCross)
        {
            if (navMeshType == 1)
            {
                obstacle.enabled = false;
                agent.enabled = true;
                Vector3 dirNormal = v - myVec;
                Vector3 dir = dirNormal.normalized + colVec;
                Vector3 vec = dir.normalized * speed * deltaTime;
                myTransform.position += vec;
                isMoving = true;
            }
            else if (navMeshType == 2)
            {
                // Type 2 steps straight while that brings it closer to v. When a step would not,
                // it sidesteps at right angles, and moveCross keeps Move in this branch even after
                // reaching originalDest.
                Vector3 dirNormal = v - myVec;
                Vector3 dir = dirNormal.normalized + colVec;
                Vector3 vec = dir.normalized * speed * deltaTime;
                Vector3 movePos = myTransform.position + vec;

                float endVerDis = Vector3.Distance(movePos, v);
                if (disFrom2End > endVerDis)
                {
                    myTransform.position += vec;
                    isMoving = true;
                }
                else
                {
                    // beginVec and endVec both run from myVec to the vertical line through v
                    // (endVec to height y = 3). Their cross product is therefore horizontal and
                    // perpendicular to the way to v, and the operand order picks the side.
                    Vector3 beginVec = v - myVec;
                    Vector3 endVec = v;
                    endVec.y = 3;
                    endVec = endVec - myVec;
                    // A new target picks the side by whether it lies at greater or smaller x. When
                    // x is exactly equal, the parity of |Δz| decides: 4.0 % 2 = 0 picks clockwise,
                    // while 3.5 % 2 = 1.5 picks the other side.
                    if (!Vector3.Equals(originalDest, targetVec))
                    {
                        if (myVec.x > targetVec.x)
                        {
                            cross = Vector3.Cross(beginVec, endVec);
                            clockwise = true;
                        }
                        else if (myVec.x < targetVec.x)
                        {
                            cross = Vector3.Cross(endVec, beginVec);
                            clockwise = false;
                        }
                        else
                        {
                            float newValue = Mathf.Abs(myVec.z - targetVec.z);
                            if (newValue % 2 == 0)
                            {
                                cross = Vector3.Cross(beginVec, endVec);
                                clockwise = true;
                            }
                            else
                            {
                                cross = Vector3.Cross(endVec, beginVec);
                                clockwise = false;
                            }
                        }
                        originalDest = targetVec;
                    }
                    else
                    {
                        if (clockwise)
                        {
                            cross = Vector3.Cross(beginVec, endVec);
                        }
                        else
                        {
                            cross = Vector3.Cross(endVec, beginVec);
                        }
                    }
                    vec = cross.normalized * speed * deltaTime;
                    myTransform.position += vec;
                    isMoving = true;
                    moveCross = true;
                }
            }
            else
            {
                bool collideCorner = false;
                bool collidSelf = false;
                // When probing is on and UseNavMesh is off, a row of parallel rays is cast ahead
                // before the step.
                if (needCollider && !UseNavMesh)
                {
                    Vector3 nowDir = v - myVec;
                    Vector3 startPoint = myVec;
                    Vector3 newRayVec = myVec;
                    Vector3 rayVec = nowDir.normalized;
                    float nowColliderDistance = colliderDistance;
                    // The ray count is ceil(colliderDistance)*2+1, reduced by 2 when above 2.
                    // Trace for 2.3: ceil gives 3, then 7, reduced to 5 rays at sideways offsets
                    // 0, ±1 and ±2. The 2.3 the offset reaches after the last ray is never cast.
                    // For 0.5 only the centre ray is cast.
                    int checkCount = Mathf.CeilToInt(nowColliderDistance) * 2 + 1;
                    if (checkCount > 2)
                    {
                        checkCount -= 2;
                    }
                    float controlCostNumber = 1;
                    float sumDiffNumber = nowColliderDistance;
                    for(int i = 0; i < checkCount;++i)
                    {
                        newRayVec = startPoint;
                        if (i >= 1)
                        {
                            if (i % 2 == 1)
                            {
                                // (-dir.z, dir.x) is the ray direction turned 90° in the xz plane.
                                // Odd rays shift to that side and even rays to the opposite side,
                                // after which the offset grows by 1, or by the leftover fraction
                                // of colliderDistance.
                                newRayVec.x -= rayVec.z * controlCostNumber;
                                newRayVec.z += rayVec.x * controlCostNumber;
                            }
                            else
                            {
                                newRayVec.x += rayVec.z * controlCostNumber;
                                newRayVec.z -= rayVec.x * controlCostNumber;
                                if (sumDiffNumber - 1 < 1)
                                {
                                    controlCostNumber += sumDiffNumber - 1;
                                    sumDiffNumber = 0;
                                }
                                else
                                {
                                    controlCostNumber += 1;
                                    sumDiffNumber -= 1;
                                }

                                
                            }
                        }
                        Ray ray = new Ray(newRayVec, rayVec);
                        // Each ray reaches colliderDistance + 0.5 against laymask. Two or more
                        // hits always block; a single hit blocks only when its collider's
                        // GameObject name differs from this object's name, so one hit on the
                        // object itself is ignored.
                        RaycastHit[] hitVec = Physics.RaycastAll(ray, nowColliderDistance + 0.5f, laymask);
                        if (hitVec.Length <= 1)
                        {
                            if (hitVec.Length == 1 && hitVec[0].collider.name != name)
                            {
                                collideCorner = true;
                            }
                        }
                        else
                        {
                            collideCorner = true;
                        }
                        if (collideCorner)
                        {
                            break;
                        }
                    }
                    
                }

                float tempDistance = speed * deltaTime;
                Vector3 vec = (v - myVec).normalized * speed * deltaTime;
                float dist = Vector3.Distance(myVec, v);
                // Within one step of the waypoint, direct mode with raycasting looks for a detour
                // heading; otherwise the object snaps onto v and stops.
                if (dist < tempDistance)
                {
                    if (useRayCast && !UseNavMesh)
                    {
                        GetDirByRayCast(false);
                    }
                    else
                    {
                        StopMove(v, true);
                    }
                }
                else if (!collideCorner || !needCollider || (collidSelf && !isRayDir) ||
                    (UseNavMesh))
                {
                    Debug.DrawLine(myVec, myVec + vec * 100, Color.white);
                    myTransform.position += vec;
                    if (!UseNavMesh)
                    {
                        // After the step the position is clamped to the boundary. If clamping
                        // moved it, the object searches a new heading when already detouring with
                        // probing and raycasting on, or else stops where it was clamped.
                        Vector3 oldVec = myTransform.position;
                        myTransform.position = MoveInBoundary(myTransform.position);
                        isMoving = true;
                        if(oldVec != myTransform.position)
                        {
                            if (isRayDir && needCollider && useRayCast)
                            {
                                GetDirByRayCast(false);
                            }
                            else
                            {
                                StopMove(v, false);
                            }
                        }
                    }
                }
                else
                {
                    if (isRayDir && !collideCorner)
                    {
                        isRayDir = false;
                        StopMove(v, false, true);
                    }
                    else
                    {
                        // Blocked ahead: search for a free heading, or stop in place without
                        // snapping when raycasting is off.
                        if (useRayCast)
                        {
                            GetDirByRayCast(false);
                        }
                        else
                        {
                            StopMove(v, false);
                        }
                    }
                }
            }
        }
        else if (useStopDistance)
        {
            StopMove(v, false);
        }
        else
        {
            StopMove(v, true);
        }
    }

    /// <summary>
    /// Ends movement this tick, optionally snapping onto v at the current height. The detour and
    /// its counter are cleared unless rayToStop is set, and the object then faces originalDest.
    /// </summary>
    void StopMove(Vector3 v, bool setToPos, bool rayToStop = false)
    {
        if (setToPos)
        {
            v.y = myTransform.position.y;
            myTransform.position = v;
        }
        isMoving = false;
        if(!rayToStop)
        {
            isRayDir = false;
            changeCount = 0;
        }
        if(navMeshType == 1)
        {
            agent.enabled = false;
            obstacle.enabled = true;
        }
        Turning(originalDest, myTransform.position);
    }

    /// <summary>
    /// Preferred detour side: -1 tries the even fan indices (straight ahead and negative angles)
    /// and 1 the odd ones (positive angles). It stays 0 until the first search picks a side, and
    /// SetVector and repeated failed searches flip it.
    /// </summary>
    int lastState = 0;

    /// <summary>
    /// Searches the CalAngle fan around the direction to originalDest for the first heading whose
    /// probe rays hit nothing. It then sets rayDir to the point 4 units along that heading from
    /// myVec, which starts a detour. recordCount counts every call for DoMove's NavMesh stall
    /// check. With needMove set, a found heading is used at once by a nested DoMove.
    /// </summary>
    void GetDirByRayCast(bool needMove)
    {
        recordCount++;
        int temp = 0;

        if (angleCos == null)
        {
            return;
        }

        int state = lastState;

        isRayDir = false;
        Vector3[] newVecs = new Vector3[stepCount];
        int tagIndex = -1;
        Vector3 startVec = myVec;
        Vector3 newVec = (originalDest - myVec).normalized;
        // With no side chosen yet, a destination toward +x (or straight along z) picks -1, and one
        // toward -x picks 1.
        if (state == 0)
        {
            if (newVec.x >= 0)
            {
                state = -1;
            }
            else
            {
                state = 1;
            }
        }
        lastState = state;
        for (int i = 0; i < stepCount; ++i)
        {
            if (i % 2 == 0)
            {
                tagIndex = -1;
            }
            else
            {
                tagIndex = 1;
            }

            // After a successful search (dirTimes > 0), only the preferred side's indices are
            // tried. While dirTimes is 0, all 36 are tried alternately.
            if (dirTimes > 0)
            {
                if (state != tagIndex)
                {
                    continue;
                }
            }

            // Rotates the unit direction by the sampled angle in the xz plane with the standard 2D
            // rotation, flattening y to 0.
            newVecs[i].x = newVec.x * angleCos[i] - newVec.z * angleSin[i];
            newVecs[i].y = 0;
            newVecs[i].z = newVec.x * angleSin[i] + newVec.z * angleCos[i];

            bool getVec = false;
            Vector3 newPoint = startVec;
            Vector3 rayVec = newVecs[i];
            float nowColliderDistance = colliderDistance;
            // Uses the same parallel-ray probe as Move, aimed along the candidate heading.
            int checkCount = Mathf.CeilToInt(nowColliderDistance) * 2 + 1;
            if (checkCount > 2)
            {
                checkCount -= 2;
            }
            float controlCostNumber = 1;
            float sumDiffNumber = nowColliderDistance;
            for (int a = 0; a < checkCount; ++a)
            {
                newPoint = startVec;
                if (a >= 1)
                {
                    if (a % 2 == 1)
                    {
                        newPoint.x -= rayVec.z * controlCostNumber;
                        newPoint.z += rayVec.x * controlCostNumber;
                    }
                    else
                    {
                        newPoint.x += rayVec.z * controlCostNumber;
                        newPoint.z -= rayVec.x * controlCostNumber;
                        if (sumDiffNumber - 1 < 1)
                        {
                            controlCostNumber += sumDiffNumber - 1;
                            sumDiffNumber = 0;
                        }
                        else
                        {
                            controlCostNumber += 1;
                            sumDiffNumber -= 1;
                        }


                    }
                }
                Ray ray = new Ray(newPoint, rayVec);
                RaycastHit[] hitVec = Physics.RaycastAll(ray, nowColliderDistance + 0.5f, laymask);
                if (hitVec.Length <= 1)
                {
                    if (hitVec.Length == 1 && hitVec[0].collider.name != name)
                    {
                        getVec = true;
                    }
                }
                else
                {
                    getVec = true;
                }
                if (getVec)
                {
                    break;
                }
            }
            if (!getVec)
            {
                rayDir = newVecs[i] * 4 + myVec;
                changeCount = 0;
                isRayDir = true;
                Debug.DrawLine(myVec, newVecs[i] * 10 + myVec, Color.blue);
                BattleSyncManager.LogD(false, false, "Found Dir mobid", temp, "  from ", startVec, " vecs ", newVecs[i], " rayEnd", newVecs[i] * 4 + myVec, " originalDest:",
                    originalDest, " dirTimes", dirTimes, " dir", state, " tagIndex", tagIndex);
                dirTimes++;
                // Index 19 is the first at 100° or more. Finding a heading that far round resets
                // dirTimes, so the next search tries both sides again.
                if (i > 18)
                {
                    dirTimes = 0;
                }
                break;
            }
            else
            {
                BattleSyncManager.LogD(false, false, "Error Dir mobid", temp, "  from ", startVec, " vecs ", newVecs[i], " rayEnd", newVecs[i] * 4 + myVec, " originalDest:",
                    originalDest, " dirTimes", dirTimes, " dir", state, " tagIndex", tagIndex);
                Debug.DrawLine(myVec, newVecs[i] * 10 + myVec, Color.red);
            }
        }
        if (isRayDir)
        {
            if (needMove)
            {
                changeCount = 0;
                DoMove(deltaTime);
            }
        }
        else
        {
            // Every second failed search flips the preferred side; successes do not clear this
            // counter.
            noWayByRayCastTimes++;
            if (noWayByRayCastTimes >= 2)
            {
                noWayByRayCastTimes = 0;
                lastState = -lastState;
            }
        }
    }

    /// <summary>
    /// Rotates toward v as seen from 'from', ignoring height and offsets under 0.01. Within 5° it
    /// snaps; otherwise it slerps by 800/angle × deltaTime, which Quaternion.Slerp clamps to 1.
    /// Example with deltaTime 0.02: 90° gives t ≈ 0.18, while anything up to 16° gives t ≥ 1 and
    /// snaps.
    /// </summary>
    void Turning(Vector3 v, Vector3 from)
    {
        if(!needTurn)
        {
            return;
        }
        Vector3 temp = v - from;
        temp.y = 0;

        if (temp.magnitude > 0.01f)
        {
            Quaternion lookAtRotation = Quaternion.LookRotation(temp);
            float angle = Quaternion.Angle(myTransform.rotation, lookAtRotation);

            if (angle == 0)
            {
                return;
            }

            if (angle <= 5)
            {
                myTransform.rotation = lookAtRotation;
            }
            else
            {
                float scale = 800 / angle * deltaTime;
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, lookAtRotation, scale);
            }
        }
    }
}
