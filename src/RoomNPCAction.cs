/*
 * Moves a room NPC along NPCPath legs with UITweener position and scale tweens. Each leg runs from
 * point pathIndex-1 to pathIndex, and each finished position tween starts the next. When a path
 * ends, the NPC idles and, if looping, picks after a random delay another path that starts where
 * the last one ended. Facing is set by Turning and applied gradually by _turn in Update. Trigger
 * contact with an InteractionCollider can pause the walk for an animation and resume it later.
 * AddPath must run before any path plays, because it sets unitTransform and unit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using System.Linq;


public class RoomNPCAction : MonoBehaviour
{
    /// <summary>
    /// After AddPath this holds each authored path followed by a reversed clone of it, so its count
    /// doubles.
    /// </summary>
    public List<NPCPath> ListPath = new List<NPCPath>();
    public bool RandomPath = true;
    [HideInInspector]
    public bool EnableAction;
    public Transform IdleTargetPoint;
    [HideInInspector]
    public NPCPath currentPath;

    [HideInInspector]
    public RoomUnit unit;
    /// <summary>
    /// Play does nothing while Status is Pause. Only Resume or a subclass that sets Status directly
    /// can leave that state.
    /// </summary>
    protected TowerActionStatus Status = TowerActionStatus.Stop;

    /// <summary>
    /// Transform of the child AnimatorEx, which is the part rotated. It is null until AddPath,
    /// which keeps RandomAction inert.
    /// </summary>
    private Transform unitTransform;
    /// <summary>
    /// Base scale captured once; each path point's ScaleValue multiplies it.
    /// </summary>
    private Vector3 unitScale;
    public float turn_speed = 5;

    private Quaternion newRotation;

    private TweenPosition postionTween;
    private TweenScale scaleTween;

    private bool isLoop = false;

    private bool _isEnable = true;
    public bool IsEnable
    {
        get
        {
            return _isEnable;
        }
        set
        {
            _isEnable = value;
        }
    }

    protected virtual void Awake()
    {
    }

    /// <summary>
    /// The loop bound is read before clones are added, so only the authored paths are cloned. For
    /// paths A and B the list becomes A, B, A', B', where each clone has IsReverse flipped.
    /// </summary>
    public void AddPath()
    {
        unitTransform = transform.GetComponentInChildren<AnimatorEx>().transform;
        unit = GetComponent<RoomUnit>();
        if(GetType()== typeof(Action_Hall_Email))
        {
            unit.IsInRoom = false;
        }
        unitScale = unit.transform.localScale;

        int count = ListPath.Count;
        for (int i = 0; i < count; i++)
        {
            NPCPath path = ListPath[i].Clone() as NPCPath;
            path.IsReverse = !path.IsReverse;
            ListPath.Add(path);
        }
        if (RandomPath)
        {
            RandomAction();
        }
    }



    /// <summary>
    /// Starts nothing if AddPath has not yet run, because unitTransform is still null.
    /// </summary>
    protected virtual void Start()
    {
        RandomAction();
    }
    protected virtual void Update()
    {
        OnPathUpdate();
        _turn();
    }

    public void RandomAction()
    {
        if (unitTransform != null)
        {
            Play();
        }
    }



    /// <summary>
    /// A null argPath lets _GetActionPath choose. pathIndex 1 makes the first leg run from point 0
    /// to point 1. isLoop decides whether completion schedules another path.
    /// </summary>
    public void Play(NPCPath argPath = null, bool isLoop = true)
    {
        if (!IsEnable)
        {
            return;
        }

        if (Status == TowerActionStatus.Pause)
        {
            return;
        }

        this.isLoop = isLoop;


        NPCPath path = argPath == null ? _GetActionPath() : argPath;

        if (path == null)
        {
            return;
        }

        pathIndex = 1;
        PlayWithPath(path);
        OnPathStart();
    }



    /// <summary>
    /// Status is set before the IsIngore check. An ignoring path therefore keeps tweening, and
    /// OnPathComplete later sees the pause. Otherwise the tweens are frozen, and the NPC idles
    /// facing the idle point with its x replaced by its own x. It therefore looks straight along z:
    /// a target at (5,0,3) seen from (1,0,0) becomes (1,0,3).
    /// </summary>
    public void Pause()
    {
        Status = TowerActionStatus.Pause;
        if (currentPath != null && currentPath.IsIngore)
        {
            return;
        }

        if (postionTween != null)
        {
            postionTween.enabled = false;
        }
        if (scaleTween != null)
        {
            scaleTween.enabled = false;
        }
        Status = TowerActionStatus.Pause;
        if (unit != null)
        {
            unit.PlayIdle();
        }

        Vector3 idlePos = IdleTargetPoint.position;
        idlePos.x = transform.position.x;
        DirectionTarget(idlePos);
    }

    /// <summary>
    /// Re-enables the frozen tweens and restarts the current path's animation before marking the
    /// action as playing.
    /// </summary>
    public void Resume()
    {
        if (!IsEnable)
        {
            return;
        }

        PlayAction();

        if (postionTween != null)
        {
            postionTween.enabled = true;
        }
        if (scaleTween != null)
        {
            scaleTween.enabled = true;
        }
        if (currentPath != null && unit != null)
        {
            unit.PlayAction(currentPath.StateName);
        }
        Status = TowerActionStatus.Playing;
    }


    void OnPathStart()
    {
        Status = TowerActionStatus.Playing;
        PlayAction();
    }

    /// <summary>
    /// If a path with IsIngore finishes while paused, the NPC only idles and turns. It calls
    /// Turning directly, so the turn happens even when disabled, and Status stays Pause. Otherwise
    /// it stops, idles and waits to loop.
    /// </summary>
    void OnPathComplete()
    {
        if (Status == TowerActionStatus.Pause && currentPath != null && currentPath.IsIngore)
        {
            if (unit != null)
            {
                unit.PlayIdle();
            }

            Vector3 idlePos = IdleTargetPoint.position;
            idlePos.x = transform.position.x;
            Turning(idlePos);
            return;
        }

        Status = TowerActionStatus.Stop;
        unit.PlayIdle();
        DirectionTarget(IdleTargetPoint.position);
        StartCoroutine(_yieldToLoop());
    }

    IEnumerator _yieldToLoop()
    {
        // The wait is the whole number of seconds returned by MathHelper.GetRandom(1, 30).
        int delay = MathHelper.GetRandom(1, 30);
        yield return new WaitForSeconds(delay);
        if (isLoop)
        {
            RandomAction();

        }
    }

    /// <summary>
    /// While playing, keeps the NPC facing the final point of its current path.
    /// </summary>
    void OnPathUpdate()
    {
        if (Status != TowerActionStatus.Playing)
        {
            return;
        }
        if (currentPath == null)
        {
            DirectionTarget(IdleTargetPoint.position);
            return;
        }

        DirectionTarget(currentPath.GetForwardPos());
    }

    void PlayAction()
    {
        if (currentPath == null)
        {
            return;
        }

        unit.PlayAction(currentPath.StateName);
    }

    public void DirectionTarget(Vector3 v)
    {
        if (!IsEnable)
        {
            return;
        }

        Turning(v);
    }

    void Turning(Vector3 v)
    {
        // Zeroing y limits rotation to yaw. A zero direction keeps the previous target, since
        // LookRotation needs a non-zero vector.
        Vector3 direction = v - unitTransform.position;
        direction.y = 0;
        if (direction != Vector3.zero)
            newRotation = Quaternion.LookRotation(direction);
    }

    /// <summary>
    /// Slerps a fraction deltaTime * turn_speed toward the target each frame. At 60 frames per
    /// second and speed 5, that fraction is about 0.083 per frame.
    /// </summary>
    void _turn()
    {
        if (unitTransform == null)
        {
            return;
        }
        unitTransform.rotation = Quaternion.Slerp(unitTransform.rotation, newRotation, Time.deltaTime * turn_speed);
    }

    #region Trigger

    void OnTriggerEnter(Collider other)
    {
        if (!IsEnable)
        {
            return;
        }

        InteractionCollider item = other.GetComponent<InteractionCollider>();

        if (item != null)
        {
            // TriggerRate 0.25 gives HasChance(2500); a failed roll ignores the contact entirely.
            bool hasChance = MathHelper.HasChance((int)(item.TriggerRate * 10000));
            if (!hasChance)
            {
                return;
            }

            // Pause freezes the walk first, so the interaction animation plays in place. The NPC
            // then faces the other object with its x replaced by its own x.
            Pause();
            unit.PlayAction(item.ActionName);
            //直接看向对方
            Vector3 idlePos = other.transform.position;
            idlePos.x = transform.position.x;
            DirectionTarget(idlePos);
            StartCoroutine(YieldContinue(item.DelayTime, item.Loop));
        }
    }

    /// <summary>
    /// The clip length is read in the same frame the interaction animation started, so it measures
    /// that clip. Without loop, Pause runs again after the clip to return to idle. With loop, the
    /// animation keeps playing through the delay until Resume.
    /// </summary>
    IEnumerator YieldContinue(float delay, bool loop = false)
    {
        float length = AnimatorHelper.GetAnimationClipTime(unit.unitAnimator.animator, unit.StateName);
        yield return new WaitForSeconds(length + 0.1f);
        if (!loop)
        {
            Pause();
        }
        yield return new WaitForSeconds(delay);
        Resume();
    }
    #endregion



    /// <summary>
    /// Index of the end point of the current leg; it runs from 1 up to the point count minus 1.
    /// </summary>
    int pathIndex = 1;

    /// <summary>
    /// A null argument continues currentPath. Only the position tween reports completion, so it
    /// alone drives leg advancement; the scale tween shares its duration. Scales are multiplied by
    /// unitScale per axis: ScaleValue 0.8 with a base of (2,2,2) gives (1.6,1.6,1.6).
    /// </summary>
    private void PlayWithPath(NPCPath path = null)
    {
        if (path != null)
        {
            currentPath = path;
        }
        else
        {
            path = currentPath;
        }

        float duration = path.GetPartDuration(pathIndex);

        postionTween = UITweener.Begin<TweenPosition>(unit.gameObject, duration);
        postionTween.from = path.PathPoint(pathIndex - 1);
        postionTween.to = path.PathPoint(pathIndex);
        postionTween.method = UITweener.Method.Linear;
        postionTween.AddOnFinished(OnTweenComplete);
        postionTween.PlayForward();
        var v1 = path.PathScale(pathIndex - 1);
        var v2 = path.PathScale(pathIndex);
        var v3 = new Vector3(v1.x * unitScale.x, v1.y * unitScale.y, v1.z * unitScale.z);
        var v4 = new Vector3(v2.x * unitScale.x, v2.y * unitScale.y, v2.z * unitScale.z);


        scaleTween = UITweener.Begin<TweenScale>(unit.gameObject, duration);
        scaleTween.from = v3;
        scaleTween.to = v4;
        scaleTween.method = UITweener.Method.Linear;
        scaleTween.PlayForward();
    }
    /// <summary>
    /// For a 4-point path, legs run at indices 1, 2 and 3. After the third, the index reaches 4,
    /// which equals the point count, so the path completes.
    /// </summary>
    void OnTweenComplete()
    {
        pathIndex++;
        if (pathIndex >= currentPath.Path.Count)
        {
            OnPathComplete();
        }
        else
        {
            PlayWithPath();
        }
    }



    /// <summary>
    /// With no current path, it takes the first entry. Otherwise it keeps paths whose first point
    /// equals the current end point, using Vector3 equality with Unity's small tolerance. The
    /// reversed counterpart of the current path starts there too, so it is among the candidates.
    /// </summary>
    private NPCPath _GetActionPath()
    {
        if (null == currentPath)
        {
            return ListPath.Count > 0 ? ListPath.FirstOrDefault() : null;

        }

        Vector3 endPos = currentPath.Path.LastOrDefault();

        NPCPath toPath = null;
        if (EnableAction)
        {
            toPath = ListPath.FindAll(t => t.Path.FirstOrDefault() == endPos).Random();
        }
        else
        {
            toPath = ListPath.Find(t => t.DefaultPath && t.Path.FirstOrDefault() == endPos);
            if (toPath == null)
            {
                toPath = ListPath.Find(t => t.Path.FirstOrDefault() == endPos);
            }
        }
        return toPath;
    }

    /// <summary>
    /// Empty hook; Action_Hall_Email overrides it to re-check its bubbles.
    /// </summary>
    public virtual void CheckAction()
    {

    }
}
